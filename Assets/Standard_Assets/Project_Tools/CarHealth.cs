/*
 * Tracks health from 1.0 down to 0, taking damage from collisions and, while wet, over time.
 * OnBecomeWet and OnBecomeDry are message handlers that set the wet flag. Update then drains
 * waterSensitivity per second through OnDamaged. At zero the car is marked dead, its wheels and
 * healthy body are hidden and the burned body is shown. OnCarDetonated is sent upward once, and
 * later damage is ignored.
 */
using UnityEngine;

public class CarHealth : MonoBehaviour
{
    public bool IsDead
    {
        get { return isDead; }
    }
    public float GetHealth() { return health; }

    private bool isWet;
    private bool isDead;

    private float health = 1.0f;
    [SerializeField]
    private float resistance = 1.0f;
    [SerializeField]
    private float waterSensitivity = 0.1f;
    [SerializeField]
    private bool sendDamageMessage;
    [SerializeField]
    private bool destroyGameObject;
    [SerializeField]
    bool hasVulnerabilitySpots;
    [SerializeField]
    private GameObject wheels;
    [SerializeField]
    private GameObject burnedBody;
    [SerializeField]
    private GameObject healthyBody;

    private float lastDamageTime = -10.0f;


    void OnBecomeWet()
    {
        isWet = true;
    }
    void OnBecomeDry()
    {
        isWet = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        // A hit within 0.1 s of the last one is dropped, so a burst of contacts counts once.
        if (Time.time - lastDamageTime < 0.1f)
            return;
        if (collision.contacts.Length == 0)
            return;
        // Contacts on a wheel collider never deal damage.
        if (collision.contacts[0].thisCollider.GetComponent<WheelCollider>())
            return;

        // A relative speed of 5 with resistance 1 gives 5 damage, more than full health.
        float damageAmount = collision.relativeVelocity.magnitude / resistance;

        if (hasVulnerabilitySpots)
        {
            Vector3 pt = transform.InverseTransformPoint(collision.contacts[0].point);
            // A contact within ±0.8 local units along z triples the damage, so 0.2 becomes 0.6.
            if (pt.z < 0.8f && pt.z > -0.8f)
                damageAmount *= 3f;
        }

        lastDamageTime = Time.time;
        OnDamaged(damageAmount);
    }
    void OnDamaged(float amount)
    {
        if (isDead == true)
        {
            return;
        }
        health -= amount;
        if (health <= 0.0f)
        {
            isDead = true;
            health = 0;
            wheels.SetActive(false);
            healthyBody.SetActive(false);
            burnedBody.SetActive(true);
            SendMessageUpwards("OnCarDetonated", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else if (sendDamageMessage)
        {
            // Reports the remaining health only when the car survives and the flag is set.
            SendMessageUpwards("OnCarDamage", health, SendMessageOptions.DontRequireReceiver);
        }       
    }
    void Update()
    {
        if (isWet)
        {
            OnDamaged(Time.deltaTime * waterSensitivity);
        }
    }
}
