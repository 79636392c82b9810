/*
 * Swaps the rigidbody's drag to wetDrag on OnBecomeWet and restores the earlier drag on
 * OnBecomeDry.
 */
using UnityEngine;
[RequireComponent(typeof(Rigidbody))]
public class CarWaterDrag : MonoBehaviour
{
    private float savedDrag;
    private bool isWet;

    [SerializeField]
    private float wetDrag = 1.0f;


    void OnBecomeWet()
    {
        // Without this guard, a repeated wet message would save wetDrag as the drag to restore.
        if (isWet)
        {
            return;
        }


        isWet = true;
        savedDrag = rigidbody.drag;
        rigidbody.drag = wetDrag;
    }
    void OnBecomeDry()
    {
        if (!isWet)
        {
            return;
        }


        isWet = false;
        rigidbody.drag = savedDrag;
    }
}
