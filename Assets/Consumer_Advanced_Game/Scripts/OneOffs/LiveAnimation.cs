using UnityEngine;


/// Create a Live Animation with this component attacher to a game object.
/// Inspect the game object while in runtime to see the live animation progress displayed.
/// Currently only records the localPosition of the target component (if it's a transform).

public class LiveAnimation : MonoBehaviour
{
    [SerializeField]
    private Component target;
    [SerializeField]
    private AnimationClip mainClip;
    [SerializeField]
    private AnimationCurve curveX;
    [SerializeField]
    private AnimationCurve curveY;
    [SerializeField]
    private AnimationCurve curveZ;
    [SerializeField]
    private float startTime;
    [SerializeField] [Range(0.05f, 0.8f)]
    private float interval = 0.5f;
    [SerializeField]
    private string clipOutputName = "New Animation Clip";

    void OnEnable()
    {
        // Initialize our curves and save this time - will be start of our AnimationClip
        mainClip = new AnimationClip();
        curveX = new AnimationCurve();
        curveY = new AnimationCurve();
        curveZ = new AnimationCurve();
        startTime = Time.time;

        // Record target at a controllable interval until we're turned off
        InvokeRepeating("UpdateMainClip", 0.0f, interval);
    }

    void OnDisable()
    {
        // Stop recording (interval), save our clip (in animation list of the current object)
        CancelInvoke("UpdateMainClip");
        mainClip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
        mainClip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
        mainClip.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
        animation.AddClip(mainClip, clipOutputName);
        animation.Play(clipOutputName);
        mainClip = null;
    }

    void UpdateMainClip()
    {
        // Return if the target is missing or destroyed
        if (target == null) return;
        if (target.GetType() != typeof(Transform)) return;
        // Add the keys at our timings to the X Y Z curves
        Transform t = target as Transform;
        curveX.AddKey(new Keyframe(Time.time - startTime, t.localPosition.x));
        curveY.AddKey(new Keyframe(Time.time - startTime, t.localPosition.y));
        curveZ.AddKey(new Keyframe(Time.time - startTime, t.localPosition.z));
    }
}
