/*
 * Fires a flak burst of six bullets with a flash and an ejected shell whenever the parent
 * LookDouble and the grandparent MouseRotate allow it.
 */
using UnityEngine;




public class DBFlakCannon : MonoBehaviour
{
	[SerializeField] public GameObject bullet;
	[SerializeField] public GameObject flash;
	[SerializeField] public GameObject shell;
	MouseRotate rider;
	LookDouble lookDouble;
	public int shootnumber;
	public AudioClip flakshoot;
	void Start()
	{
		rider = transform.parent.parent.GetComponent<MouseRotate>();
		lookDouble = transform.parent.GetComponent<LookDouble>();
	}

	void Update()
	{
		if (rider.controlled && Input.GetMouseButton(0) && lookDouble.firetime <= 0.0f && lookDouble.number == shootnumber)
		{
			if (rider.controlled)
			{
				// All six bullets share one position and rotation, so any spread between them must
				// come from the bullet object itself.
				for (int i = 0; i < 6; i++)
				{
					Instantiate(bullet, transform.position + transform.forward * 3, transform.rotation);
				}
				Instantiate(flash, transform.position + transform.forward * 3, transform.rotation);
				// The shell spawns 0.7 units behind the barrel origin.
				Instantiate(shell, transform.position - transform.forward * 0.7f, transform.rotation);
				GetComponent<Animation>().Play("FlakShoot");
				GetComponent<AudioSource>().PlayOneShot(flakshoot);
			}

		}




	}
}
