using UnityEngine;


/// This object will use the rotation and position of another object.
/// Created for CAG Tutorial Section.

public class TransformMimicUtility : MonoBehaviour
{
    public Transform target;

    void Update()
    {
        // Without a target the object keeps the last pose it copied.
        if (!target) return;
        transform.position = target.position;
        transform.rotation = target.rotation;
    }
}
