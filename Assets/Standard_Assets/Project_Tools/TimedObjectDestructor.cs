/*
 * Destroys its GameObject life seconds after Start, first detaching the children if asked, so they
 * survive as root objects.
 */
using UnityEngine;


/// Component that destroys the object over time

public class TimedObjectDestructor : MonoBehaviour
{
    [SerializeField]
    private float life = 3.0f;
    [SerializeField]
    private bool detachChildren = false;

    void Start()
    {
        Invoke("KillNow", life);
    }

    void KillNow()
    {
        if (detachChildren)
            transform.DetachChildren();
        Destroy(gameObject);
    }
}
