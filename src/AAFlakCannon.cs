/*
 * Fires the flak cannon under the same checks on rider control, left mouse, LookDouble firetime
 * and number, but spawns four bullets plus one flash three units ahead and a shell slightly behind
 * and below.
 */
using UnityEngine;

public class AAFlakCannon : MonoBehaviour {

	public GameObject bullet;
	public GameObject flash;
	public GameObject shell;

	private MouseRotate rider;
	private LookDouble lookDouble;
	
	public GameObject rideobject;
	public int shootnumber;
	
	public AudioClip shootsound;

	// Use this for initialization
	void Start () {
		rider = rideobject.GetComponent<MouseRotate>();
		lookDouble = transform.parent.GetComponent<LookDouble>();
	}

	// Update is called once per frame
	void Update () {
		GetComponent<Animation>()["FlakShoot"].speed = 1.5f;
		if(rider.controlled && Input.GetMouseButton(0) && lookDouble.firetime <= 0 && lookDouble.number == shootnumber)
		{
			GetComponent<AudioSource>().PlayOneShot(shootsound);
			// All four bullets share the same spawn position and rotation.
			for(int i = 0; i < 4; i++)
			{
			Instantiate(bullet, transform.position + transform.forward * 3.0f, transform.rotation);
			}
			Instantiate(flash, transform.position + transform.forward * 3.0f, transform.rotation);
			Instantiate(shell, transform.position - transform.forward * 0.3f - transform.up * 0.1f, transform.rotation);
			GetComponent<Animation>().Play("FlakShoot");
			// This passes 1 where the auto gun passes 0; shootnumber 0 calls one and 1 calls zero.
			if(shootnumber == 0)
			{
				lookDouble.one(1);
			}
			else if(shootnumber == 1)
			{
				lookDouble.zero(1);
			}
		}
	}
}
