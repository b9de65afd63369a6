/*
 * Fires one plasma projectile and a matching smoke object from the same point, then plays
 * PlasmaShoot. It calls lookDouble.one(3) for weapon 0 or zero(3) for weapon 1.
 */
using UnityEngine;




public class DBPlasmaCannon : MonoBehaviour
{
	[SerializeField] public GameObject projectile;
	[SerializeField] public GameObject smoker;
	MouseRotate rider;
	LookDouble lookDouble;
	public int shootnumber;
	public AudioClip shootsound;

	void Start()
	{
		rider = transform.parent.parent.GetComponent<MouseRotate>();
		lookDouble = transform.parent.GetComponent<LookDouble>();
	}

	/// <summary>
	/// Firing needs the grandparent MouseRotate to be controlled, the left button held, and the
	/// parent LookDouble ready with a number equal to shootnumber.
	/// </summary>
	void Update()
	{
		if (rider.controlled && Input.GetMouseButton(0) && lookDouble.firetime <= 0.0f && lookDouble.number == shootnumber)
		{
			if (rider.controlled)
			{
				// Projectile and smoke both spawn 2.6 ahead, 0.1 up and 0.1 left. With a
				// shootnumber such as 2 nothing spawns and no sound plays, yet the animation still
				// runs and neither LookDouble method is called.
				if (shootnumber == 0)
				{
					Instantiate(projectile, transform.position + transform.forward * 2.6f + transform.up * 0.1f - transform.right * 0.1f, transform.rotation);
					Instantiate(smoker, transform.position + transform.forward * 2.6f + transform.up * 0.1f - transform.right * 0.1f, transform.rotation);
					GetComponent<AudioSource>().PlayOneShot(shootsound);
				}
				else if (shootnumber == 1)
                {
					Instantiate(projectile, transform.position + transform.forward * 2.6f + transform.up * 0.1f - transform.right * 0.1f, transform.rotation);
					Instantiate(smoker, transform.position + transform.forward * 2.6f + transform.up * 0.1f - transform.right * 0.1f, transform.rotation);
					GetComponent<AudioSource>().PlayOneShot(shootsound);
				}
				GetComponent<Animation>().Play("PlasmaShoot");
				if (shootnumber == 0)
				{
					lookDouble.one(3);
				}
				else if (shootnumber == 1)
				{
					lookDouble.zero(3);
				}				
			}
		}




	}
}
