/*
 * Launches a heavy missile on a cooldown while its rider is controlled and the button is held. It
 * uses the same count-up timer as HeavyCannon: shootime starts full, climbs by deltaTime, and is
 * reset to zero on each launch.
 */
using UnityEngine;

public class HvyMissileShoot : MonoBehaviour
{
	public GameObject prefab;

	public GameObject flash;

	private MouseRotate rider;

	public float firespeed;

	private float shootime;

	public AudioClip launch;

    private void Start()
    {

		rider = transform.parent.parent.GetComponent <MouseRotate> ();
		shootime = firespeed;
         
    }

    private void Update()
    {
    	if (rider.controlled == true) {
    	if (shootime < firespeed) {

		// With firespeed 4, a missile launches roughly every 4 seconds while the button is held.
		shootime += 1.0f * Time.deltaTime;

    	}
    	if (Input.GetMouseButton (0)) {

    	if (shootime >= firespeed) {
		
		// The missile spawns slightly left of center, 2.6 forward. The flash spawns further out
		// and to the right.
		Instantiate(prefab, transform.position + transform.forward * 2.6f + transform.up * 0.1f  - transform.right * 0.1f, transform.rotation);

		Instantiate(flash, transform.position + transform.forward * 3.4f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);

		GetComponent<AudioSource>().PlayOneShot (launch);

		shootime = 0.0f;

		GetComponent<Animation>().Play("HvyMissileShoot");

    	}

    	}
    	}
    }

}
