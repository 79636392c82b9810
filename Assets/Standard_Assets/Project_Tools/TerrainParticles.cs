using System.Collections.Generic;
using UnityEngine;


/// Controls dust created by terrain and object interaction with child particle systems

public class TerrainParticles : MonoBehaviour
{
    private Dictionary<Collider, float> table;
    [SerializeField]
    private float minVelocityRequired = 2f;
    [SerializeField]
    private int minParticleCount;
    [SerializeField]
    private int maxParticleCount;
    private ParticleSystem[] dustPuffs;
    private float minRubInterval = 0.1f;

    
    // set the dust references
    void Start()
    {
        dustPuffs = GetComponentsInChildren<ParticleSystem>();
    }

    // handle when another gameobject with collider component collides
    void OnCollisionStay(Collision collision)
    {
        if (!enabled) return;
        if (collision.contacts.Length == 0) return;
        if (collision.rigidbody.velocity.magnitude < minVelocityRequired) return;

        // At most five contacts emit per physics step, which caps the particle cost.
        for (int i = 0; i < 5 && i < collision.contacts.Length; i++)
        {
            ContactPoint point = collision.contacts[i];
            // Intensity scales with relative speed up to 80: a speed of 40 gives 0.5, and anything
            // above 80 clamps to 1.
            Rub(point.point, Mathf.Lerp(0, 1f, collision.relativeVelocity.magnitude / 80.0f));
        }
    }

    // Makes the particles match intensity with a rub
    void Rub(Vector3 point, float intensity)
    {
        if (dustPuffs != null)
            foreach (ParticleSystem p in dustPuffs)
            {
                p.transform.position = point;
                // With min 0 and max 20, an intensity of 0.5 emits 10 particles per system.
                p.Emit(Mathf.RoundToInt(Mathf.Lerp(minParticleCount, maxParticleCount, intensity)));
            }
    }
}
