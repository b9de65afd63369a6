/*
 * Each frame, this fires the gun when the left mouse button is held, the rider's MouseRotate is
 * controlled, and the parent LookDouble has firetime at or below zero and number equal to
 * shootnumber: it plays the shot animation, spawns bullet, flash and shell, and plays the sound.
 */
using UnityEngine;

public class AAAutoGun : MonoBehaviour {

	public GameObject bullet;
	public GameObject flash;
	public GameObject shell;

	private MouseRotate rider;
	private LookDouble lookDouble;

	public GameObject rideobject;
	public int shootnumber;

	public AudioClip shoots;

	// Use this for initialization
	void Start () {
		rider = rideobject.GetComponent<MouseRotate>();
		// transform.parent must exist and carry a LookDouble, or Update fails on first use.
		lookDouble = transform.parent.GetComponent<LookDouble>();
	}

	// Update is called once per frame
	void Update () {
		// The speed is set every frame, before any Play, so "Shoot" always runs at five times
		// normal speed.
		GetComponent<Animation>()["Shoot"].speed = 5.0f;
		//shooting thingys
		if(rider.controlled && Input.GetMouseButton(0) && lookDouble.firetime <= 0 && lookDouble.number == shootnumber)
		{
			GetComponent<Animation>().Play("Shoot");
			Instantiate(bullet, transform.position + transform.forward * 2.6f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);
			Instantiate(flash, transform.position + transform.forward * 2.6f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);
			Instantiate(shell, transform.position + transform.forward * 0.5f + transform.up * 0.1f, transform.rotation);
			GetComponent<AudioSource>().PlayOneShot(shoots);

			// Gun 0 calls one(0) and gun 1 calls zero(0); any other shootnumber calls neither.
			if(shootnumber == 0)
			{
				lookDouble.one (0);
			}
			else if(shootnumber == 1)
			{
				lookDouble.zero (0);
			}
		}
	}
}
