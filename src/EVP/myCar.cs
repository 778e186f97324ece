/*
 * Handles the player car's shooting and its trigger zones. Update fires on Left Control at most
 * once per fireRate seconds, and only while myPlayController.isCar is set. OnTriggerEnter sets
 * myPlayController.isLevelComplete at the finish, latches a speed boost into the shared
 * EngineScript.racePressed flag, or enables fly instructions.
 */
using UnityEngine;

namespace EVP
{
public class myCar : MonoBehaviour
{

		public GameObject bullet;

		private AudioSource audio;

		public AudioClip fireSound;

		private bool isAd;

		private float nextFire;

		public float fireRate = 0.5F;

		/// <summary>
		/// Latched by a speedUp pickup. Start clears it and EngineScript.racePressed so that a new
		/// scene begins without the boost.
		/// </summary>
		bool racePressedSpeed = false;

		void Start ()
		{
			racePressedSpeed = false;
			EngineScript.racePressed = false;
			if (PlayerPrefs.GetInt ("volume") == 1) {
				AudioListener.volume = 1;
			} else {
				AudioListener.volume = 0;
			}


			audio = GetComponent<AudioSource> ();
		}

		void Update ()
		{
			if (racePressedSpeed) {
				EngineScript.racePressed = true;
			}

			if (Input.GetKeyDown (KeyCode.LeftControl)) {
			
				if (Time.time > nextFire) {
					// With fireRate 0.5, a shot at 10.0 s ignores the key until Time.time passes
					// 10.5 s.
					nextFire = Time.time + fireRate;
					fire ();
				}

			}
		}

	public void fire(){
		if (myPlayController.isCar) {

			// The muzzle is looked up by name on every shot, and the bullet takes the car's
			// rotation.
			Instantiate (this.bullet, GameObject.Find ("muzzle").transform.position, transform.rotation);
			audio.PlayOneShot (fireSound, 1.0F);
		}
	}

		void OnTriggerStay (Collider other)
		{
		}

		void OnCollisionEnter (Collision other)
		{
		}

		void OnTriggerEnter (Collider other)
		{


			if (other.gameObject.name == "finish") {
				myPlayController.isLevelComplete = true;
			}

			if (other.gameObject.CompareTag ("speedUp")) {
				racePressedSpeed = true;
				// Destroying the pickup keeps it from triggering the boost again.
				Destroy (other.gameObject);
			}

			if (other.gameObject.CompareTag ("fly")) {
				other.gameObject.GetComponent<flyInstructions> ().enabled = true;
			}





		}

		void levelFail ()
		{


			if (isAd) {
				myPlayController.isGameOver = true;

				isAd = false;
			}
		}
}
}
