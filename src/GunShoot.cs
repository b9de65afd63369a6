/*
 * Fires an automatic gun while the grandparent MouseRotate is controlled and the left button is
 * held. The "AutoShoot" animation acts as the cooldown: each bullet, flash and shell set spawns
 * only once the clip has finished.
 */
using UnityEngine;

public class GunShoot : MonoBehaviour
{
	public GameObject bullet;

	public GameObject flash;

	public GameObject shell;

	private MouseRotate rider;

    private void Start()
    {

		rider = transform.parent.parent.GetComponent <MouseRotate> ();
         
    }

    private void Update()
    {
    	// The speed of 1.4 shortens each clip cycle, which raises the fire rate.
    	GetComponent<Animation>()["AutoShoot"].speed = 1.4f;

    	if (rider.controlled == true) {
    	if (Input.GetMouseButton (0)) {

		if (GetComponent<Animation>()["AutoShoot"].enabled == false) {

		// If any of the three prefabs is missing, nothing fires and nothing is logged.
		if (bullet != null && flash != null && shell != null) {

		GetComponent<Animation>().Play("AutoShoot");

		// The muzzle point is offset 2.6 forward, 0.1 up and 0.1 right.
		Instantiate(bullet, transform.position + transform.forward * 2.6f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);

		Instantiate(flash, transform.position + transform.forward * 2.6f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);

		Instantiate(shell, transform.position + transform.forward * 0.5f + transform.up * 0.1f, transform.rotation);
		}

		}

    	}
    	}
    }

}
