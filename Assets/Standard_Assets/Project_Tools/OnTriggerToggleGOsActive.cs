using UnityEngine;


/// Toggles gameobject active state when something enters the trigger.

public class OnTriggerToggleGOsActive : MonoBehaviour
{
    [SerializeField]
    private GameObject[] targets;

    void OnTriggerEnter(Collider other)
    {
        // Flips each entry, so listing one object twice leaves it unchanged.
        foreach (GameObject t in targets)
            t.SetActive(!t.activeSelf);
    }
}
