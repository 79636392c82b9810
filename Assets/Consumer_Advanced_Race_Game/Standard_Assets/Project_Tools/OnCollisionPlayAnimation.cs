using UnityEngine;


/// Plays animation on target when collided with something.

public class OnCollisionPlayAnimation : MonoBehaviour
{
    [SerializeField]
    private Animation target;

    void OnCollisionEnter(Collision collision)
    {
        // Plays the default clip on every collision, whatever the other collider is.
        target.Play();
    }
}
