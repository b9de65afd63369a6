/*
 * Spawns a disruptor bullet and flash at this object's exact position and rotation, with animation
 * and sound, whenever the shared firing condition holds.
 */
using UnityEngine;




public class DBDisruptor : MonoBehaviour
{
	[SerializeField] public GameObject bullet;
	[SerializeField] public GameObject flash;
	MouseRotate rider;
	LookDouble lookDouble;
	public int shootnumber;
	public AudioClip disshoot;
	void Start()
	{
		rider = transform.parent.parent.GetComponent<MouseRotate>();
		lookDouble = transform.parent.GetComponent<LookDouble>();
	}

	void Update()
	{
		// Nothing here changes lookDouble, so while the condition stays true a shot fires every
		// frame.
		if (rider.controlled && Input.GetMouseButton(0) && lookDouble.firetime <= 0.0f && lookDouble.number == shootnumber)
		{
			if (rider.controlled)
			{
				GetComponent<Animation>().Play("DisruptorShoot");
				Instantiate(bullet, transform.position, transform.rotation);
				Instantiate(flash, transform.position, transform.rotation);
				GetComponent<AudioSource>().PlayOneShot(disshoot);
			}
		}




	}
}
