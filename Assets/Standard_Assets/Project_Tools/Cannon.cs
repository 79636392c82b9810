/*
 * Spawns copies of a projectile prefab at the object's position and rotation, limited by ammo and
 * by a minimum interval between shots. Fire is called from outside. On success it spends one
 * round, pushes the new object's rigidbody along forward with an impulse of power, and sends
 * OnCannonFired with the new object.
 */
using UnityEngine;


/// Simple gun-like component.

public class Cannon : MonoBehaviour
{
    public GameObject projectile;

    [SerializeField]
    private float _power = 10;
    [SerializeField]
    private int _ammoCount = 10;
    [SerializeField]
    private float _fireRate = 0.2f;

    private float lastFireTime;


    /// <summary>
    /// Each setter clamps to zero or above.
    /// </summary>
    public int ammoCount { get { return _ammoCount; } set { _ammoCount = Mathf.Max(value, 0); } }
    public float power { get { return _power; } set { _power = Mathf.Max(value, 0); } }
    public float fireRate { get { return _fireRate; } set { _fireRate = Mathf.Max(value, 0); } }


    /// <summary>
    /// With fireRate 0.2, lastFireTime is -0.2, so a shot at time 0 gives 0.2, which is not below
    /// 0.2 and is allowed.
    /// </summary>
    void Start() { lastFireTime = -fireRate; }

    // creates a GameObject at the cannon's (x,y,z) with cannon's (Pitch,Yaw,Roll)
    public void Fire()
    {
        if (!projectile || !enabled) return;
        if (Time.time - lastFireTime < _fireRate) return;
        if (_ammoCount <= 0) return;

        lastFireTime = Time.time;
        _ammoCount--;
        var go = (GameObject)Instantiate(projectile, transform.position, transform.rotation);
        if (go.rigidbody) go.rigidbody.AddForce(transform.forward * _power, ForceMode.Impulse);
        SendMessage("OnCannonFired", go, SendMessageOptions.DontRequireReceiver);
    }
}
