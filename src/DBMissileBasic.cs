/*
 * Launches a pair of missiles with one smoke effect, sound and the BasicMissileShoot animation
 * under the firing condition shared with the other weapon scripts on this rig. Unlike the cannon,
 * cluster and plasma scripts it never calls lookDouble.one or zero, so firing here leaves the
 * LookDouble untouched.
 */
using UnityEngine;




public class DBMissileBasic : MonoBehaviour
{
	[SerializeField] public GameObject missile;
	[SerializeField] public GameObject smokemiss;
	MouseRotate rider;
	LookDouble lookDouble;
	public int shootnumber;
	public AudioClip shootsound;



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
				if (shootnumber == 0)
                {
					// The two missiles mirror each other at 0.1 left and 0.1 right of the barrel,
					// both 2.6 ahead and 0.1 up; the smoke goes 3.4 ahead on the right side.
					Instantiate(missile, transform.position + transform.forward * 2.6f + transform.up * 0.1f - transform.right * 0.1f, transform.rotation);
					Instantiate(missile, transform.position + transform.forward * 2.6f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);
					Instantiate(smokemiss, transform.position + transform.forward * 3.4f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);
					GetComponent<AudioSource>().PlayOneShot(shootsound);
				}
				else
                {
					Instantiate(missile, transform.position + transform.forward * 2.6f + transform.up * 0.1f - transform.right * 0.1f, transform.rotation);
					Instantiate(missile, transform.position + transform.forward * 2.6f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);
					Instantiate(smokemiss, transform.position + transform.forward * 3.4f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);
					GetComponent<AudioSource>().PlayOneShot(shootsound);
				}
				GetComponent<Animation>().Play("BasicMissileShoot");
			}
		}




	}
}
