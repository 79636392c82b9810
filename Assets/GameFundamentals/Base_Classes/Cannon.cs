/*
 * Spawns projectile prefab copies from this object, limited by ammo and a minimum interval between
 * shots. Fire checks the prefab, enabled state, cooldown and ammo, then spends one round, spawns
 * the ball, pushes it forward with an impulse if it has a rigidbody, and sends OnCannonFired to
 * this object's components.
 */
using UnityEngine;
namespace GameFundamentals
{
	public class Cannon : MonoBehaviour {

		public GameObject projectile;		//the cannonball prefab

		[SerializeField]
		private float _power = 10;
		public float power {
		    get { return _power; }
		    set { _power = Mathf.Max(value, 0); }
		}

		[SerializeField]
		private int _ammoCount = 10;
		public int ammoCount {
		    get { return _ammoCount; }
		    set { _ammoCount = Mathf.Max(value, 0); }
		}

		[SerializeField]
		private float _fireRate = 0.2f;
		public float fireRate {
		    get { return _fireRate; }
		    set { _fireRate = Mathf.Max(value, 0); }
		}

		private float lastFireTime = 0;

		/// <summary>
		/// Setting lastFireTime to minus fireRate lets a shot pass the cooldown at time zero: with
		/// fireRate 0.2, 0 minus -0.2 gives 0.2, which is not below 0.2.
		/// </summary>
		void Start() {
			//allow firing right away
			lastFireTime = -fireRate;
		}

		public void Fire() {
			if (!projectile || !enabled) return;

			//wait until the fire rate allows another shot
			if (Time.time - lastFireTime < _fireRate) return;

			if (_ammoCount <= 0) return;

			lastFireTime = Time.time;
			_ammoCount--;

			GameObject ball = (GameObject)Instantiate(projectile, transform.position, transform.rotation);

			if (ball.rigidbody) {
				ball.rigidbody.AddForce(transform.forward * _power, ForceMode.Impulse);
			}

			// DontRequireReceiver means no error is raised when no component handles
			// OnCannonFired.
			SendMessage("OnCannonFired", ball, SendMessageOptions.DontRequireReceiver);
		}
	}
}
