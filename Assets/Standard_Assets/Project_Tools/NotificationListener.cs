/*
 * While enabled, registers its GameObject with NotificationCenter under each name in events, so a
 * Post of that name reaches this object through SendMessage. It unregisters when disabled.
 */
using UnityEngine;


/// Receives notifications from the NotificationCenter.

public class NotificationListener : MonoBehaviour
{
    [System.Serializable]
    private class NotificationInfo
    {
        public string eventName = "OnPlayerDamaged";
        public string methodToInvoke = "DoSomething";
    }

    [SerializeField]
    private string[] events;
    [SerializeField]
    private NotificationInfo[] n;

    void OnEnable()
    {
        // A name listed twice is registered twice.
        foreach (string e in events)
            NotificationCenter.AddListener(e, gameObject);
    }

    void OnDisable()
    {
        foreach (string e in events)
            NotificationCenter.RemoveListener(e, gameObject);
    }
}
