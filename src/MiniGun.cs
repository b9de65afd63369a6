/*
 * Runs a minigun while the grandparent MouseRotate is controlled. Holding the button first spins
 * the barrel up for 0.27 s. After that, shots fire every firespeed seconds with a looping fire
 * sound. Releasing the button resets the spin-up timer, silences the audio and plays the spin-down
 * clip. fullspin, shootime, soundtime and shooting carry this state from frame to frame.
 */
using UnityEngine;

public class MiniGun : MonoBehaviour
{
	public GameObject bullet;

	public GameObject flash;

	public GameObject shell;

    private float fullspin;

	private MouseRotate rider;

	public float firespeed;

	private float shootime;

	public AudioClip minispinup;

	public AudioClip minishoot;

	public AudioClip miniemptyspin;

	public AudioClip minispindown;

	private float soundtime;

	private bool shooting;

    private void Start()
    {

		rider = transform.parent.parent.GetComponent <MouseRotate> ();
        // This is the spin-up time in seconds that must pass with the button held before any shot.
        fullspin = 0.27f;
		GetComponent<Animation>()["Spinup"].speed = 3.0f;

        GetComponent<Animation>()["Spinning"].speed = 3.0f;

        GetComponent<Animation>()["Spindown"].speed = 3.0f;

        // Starting full means the first shot comes one firespeed after spin-up ends.
        shootime = firespeed;
         
    }

    private void Update()
    {

    	if (rider.controlled == true) {
    		// The spin-up sound plays only on a press made before spin-up has finished.
    		if (Input.GetMouseButtonDown (0)) {
    			if (fullspin > 0.0f) {
				GetComponent<AudioSource>().PlayOneShot (minispinup);

				}
			}
		}

		if (shooting == true) {
			soundtime -= 1.0f * Time.deltaTime;
		}

		// soundtime starts at 0, so the fire sound plays on the first shooting frame and then
		// repeats on its own timer.
		if (soundtime <= 0.0f) {
			if (shooting == true) {
			GetComponent<AudioSource>().PlayOneShot (minishoot);
			// The sound interval shortens as pitch rises. At pitch 1 it is 1.5 s, and at pitch 1.2
			// it is 1.3 s.
			soundtime = 1.5f - (GetComponent<AudioSource>().pitch - 1.0f);
			}

		}


    	// Both conditions must hold. Otherwise control falls through to the release check below.
    	if (rider.controlled == true && Input.GetMouseButton (0)) {
        if (fullspin > 0.0f) {

        GetComponent<Animation>().CrossFade("Spinup");

        fullspin -= 1.0f * Time.deltaTime;

		} else if (fullspin <= 0.0f) {

		GetComponent<Animation>().Play("Spinning");

		// The countdown runs only after spin-up, while the button is held.
		shootime -= 1.0f * Time.deltaTime;

		shooting = true;

    	if (shootime < 0.0f) {

    	// A firespeed of zero or below never spawns shots, although the barrel keeps spinning.
    	if (firespeed > 0.0f) {

		Instantiate(bullet, transform.position + transform.forward * 3.0f + transform.up * 0.2f + transform.right * 0.1f, transform.rotation);

		Instantiate(flash, transform.position + transform.forward * 3.0f + transform.up * 0.2f + transform.right * 0.1f, transform.rotation);

		Instantiate(shell, transform.position + transform.up * 0.2f + transform.right * 0.5f - transform.forward * 0.2f, transform.rotation);

		shootime = firespeed;

    	}

    	}
        }
    	} else if (Input.GetMouseButtonUp(0)) {

        fullspin = 0.27f;
		soundtime = 0.0f;

		shooting = false;

    	if (rider.controlled == true) {

		GetComponent<AudioSource>().Stop();

		GetComponent<Animation>().Play("Spindown");
		GetComponent<AudioSource>().PlayOneShot (minispindown);

    	}
    	}


    }

}
