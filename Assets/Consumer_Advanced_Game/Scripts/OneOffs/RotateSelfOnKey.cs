using UnityEngine;


/// Requires one key to be pressed so it can rotate.

public class RotateSelfOnKey : MonoBehaviour
{
    [SerializeField]
    private KeyCode key;
    [SerializeField]
    private Vector3 rotateSpeed;

    void Update()
    {
        // Rotation is scaled by frame time, so rotateSpeed is in degrees per second while the key
        // is held.
        if (Input.GetKey(key))
            transform.Rotate(rotateSpeed * Time.deltaTime);
    }
}
