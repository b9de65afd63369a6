/*
 * Fires a gun while its rider is the controlled one. On each allowed shot it spawns a bullet, a
 * muzzle flash and an ejected shell. The rider is the MouseRotate two levels up the hierarchy.
 * Shots are gated by the "Shoot" animation: a new shot only fires once the previous clip has
 * stopped, so the clip length divided by the speed of 3 sets the fire rate. fullauto selects
 * between firing once per click and firing repeatedly while the button is held.
 */
using UnityEngine;

public class GunLook : MonoBehaviour
{
	public bool controlled;

	public bool fullauto;

	public GameObject bullet;

	public GameObject flash;

	public GameObject shell;

	private MouseRotate rider;

    private void Start()
    {

		// The grandparent must carry a MouseRotate, because Update reads rider every frame.
		rider = transform.parent.parent.GetComponent <MouseRotate> ();
         
    }

    private void Update()
    {
    	// Reapplied every frame, so the clip always runs at triple speed.
    	GetComponent<Animation>()["Shoot"].speed = 3.0f;

    	if (rider.controlled == true) {
    	if (fullauto == false) {
    	// Semi-auto mode reacts only on the frame the button goes down, so each click fires at
    	// most one shot.
    	if (Input.GetMouseButtonDown (0)) {

		// While the clip is still playing, the click is dropped rather than queued.
		if (GetComponent<Animation>()["Shoot"].enabled == false) {

		if (bullet != null && flash != null && shell != null) {

		GetComponent<Animation>().Play("Shoot");

		// The bullet and the flash share one muzzle point, 4 units forward and 0.1 up. The shell
		// comes out 0.7 forward.
		Instantiate(bullet, transform.position + transform.forward * 4.0f + transform.up * 0.1f, transform.rotation);

		Instantiate(flash, transform.position + transform.forward * 4.0f + transform.up * 0.1f, transform.rotation);

		Instantiate(shell, transform.position + transform.forward * 0.7f + transform.up * 0.1f, transform.rotation);
		} else {
        
		// Each missing reference is logged separately, so one click can produce up to three
		// errors.
		if (bullet == null) {

		Debug.LogError("Bullet is Unassigned, you can assign it with a Projectile sample located in the Prefab folder");

		}

		if (flash == null) {

		Debug.LogError("Flash is Unassigned, you can assign it with a Gunsmoke sample located in the Prefab folder");

		}

    	if (shell == null) {

		Debug.LogError("Shell is Unassigned, you can assign it with a BulletCase sample located in the Prefab folder");

		}

		}

		}	

    	}
    	} else if (fullauto == true) {

    		// The held button is polled every frame, so a new shot fires as soon as the previous
    		// clip ends.
    		if (Input.GetMouseButton(0)) {

		if (GetComponent<Animation>()["Shoot"].enabled == false) {

		if (bullet != null && flash != null && shell != null) {

		GetComponent<Animation>().Play("Shoot");

		Instantiate(bullet, transform.position + transform.forward * 4.0f + transform.up * 0.1f, transform.rotation);

		Instantiate(flash, transform.position + transform.forward * 4.0f + transform.up * 0.1f, transform.rotation);

		Instantiate(shell, transform.position + transform.forward * 0.7f + transform.up * 0.1f, transform.rotation);
		} else {
        
		// In this mode the errors repeat every frame while the button is held and a reference is
		// missing.
		if (bullet == null) {

		Debug.LogError("Bullet is Unassigned, you can assign it with a Projectile sample located in the Prefab folder");

		}

		if (flash == null) {

		Debug.LogError("Flash is Unassigned, you can assign it with a Gunsmoke sample located in the Prefab folder");

		}

    	if (shell == null) {

		Debug.LogError("Shell is Unassigned, you can assign it with a BulletCase sample located in the Prefab folder");

		}
		}

		}
    	}
    	}
    	}
    }

}
