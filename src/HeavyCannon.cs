/*
 * Fires a heavy cannon on a timed cooldown while its rider is controlled. shootime counts up to
 * firespeed and allows a shot while the button is held. Each shot resets it to zero, plays a sound
 * and plays a slowed recoil animation.
 */
using UnityEngine;

public class HeavyCannon : MonoBehaviour
{
	public GameObject bullet;

	public GameObject flash;

	public GameObject shell;

	private MouseRotate rider;

	public float firespeed;

	private float shootime;

	public AudioClip hvycashoot;

    private void Start()
    {

		rider = transform.parent.parent.GetComponent <MouseRotate> ();
		// Starting at firespeed lets the first shot fire immediately.
		shootime = firespeed;
    	GetComponent<Animation>()["HvyCannonShoot"].speed = 0.5f;
    }

    private void Update()
    {
    	if (rider.controlled == true) {
    	// The cooldown only advances while this rider is controlled. With firespeed 2, a held
    	// button fires about every 2 seconds.
    	if (shootime < firespeed) {

		shootime += 1.0f * Time.deltaTime;

    	}
    	if (Input.GetMouseButton (0)) {

    	if (shootime >= firespeed) {
		
		Instantiate(bullet, transform.position + transform.forward * 3.6f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);

		Instantiate(flash, transform.position + transform.forward * 3.6f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);

		// Unlike the lighter guns, the shell spawns 3 units behind the barrel.
		Instantiate(shell, transform.position - transform.forward * 3.0f + transform.up * 0.1f, transform.rotation);

		GetComponent<AudioSource>().PlayOneShot (hvycashoot);

		shootime = 0.0f;

		GetComponent<Animation>().Play("HvyCannonShoot");
    	}

    	}
    	}
    }

}
