using UnityEngine;


/// Rotates the object in a self-space rotation.
/// Created for CAG Tutorial Section.

public class SimpleRotateUtility : MonoBehaviour
{
    public Vector3 speed = new Vector3(0f, 0f, 100f);

    void Update()
    {
        // Degrees per second about the local axes; the default spins 100 degrees each second about
        // Z.
        transform.Rotate(speed * Time.deltaTime, Space.Self);
    }
}
