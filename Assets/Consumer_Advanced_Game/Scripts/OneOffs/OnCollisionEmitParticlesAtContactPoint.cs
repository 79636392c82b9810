using UnityEngine;


/// Emits particles at collision point. Requires a particle system.
/// Created for CAG tutorial section.

public class OnCollisionEmitParticlesAtContactPoint : MonoBehaviour
{
    public ParticleSystem collisionDust;
    public int emissionCount = 10;

    void OnCollisionEnter(Collision collisionInfo)
    {
        if (!enabled) return;
        if (collisionInfo.contacts == null) return;
        if (collisionInfo.contacts.Length == 0) return;

        // Only the first contact point is used, and the particle system is moved there before
        // emitting so the burst appears at the impact.
        collisionDust.transform.position = collisionInfo.contacts[0].point;
        collisionDust.Emit(emissionCount);
    }

    void Update()
    {
    }
}
