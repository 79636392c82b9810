using UnityEngine;


/// When enabled/disabled, it freezes/reverts the game timing.
/// Optionally freezes audio too.

public class GameFreeze : MonoBehaviour
{
    [SerializeField]
    private bool pauseAudio;

    private float savedTimeScale = 1.0f;


    void OnEnable()
    {
        // Saves the current scale so OnDisable restores it rather than forcing 1. A scale of zero
        // stops time-scaled updates.
        savedTimeScale = Time.timeScale;
        Time.timeScale = 0.0f;

        if (pauseAudio)
            AudioListener.pause = true;
    }

    void OnDisable()
    {
        Time.timeScale = savedTimeScale;

        if (pauseAudio)
            AudioListener.pause = false;
    }
}
