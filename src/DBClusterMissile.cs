/*
 * Fires a single cluster missile with a smoke effect, sound and the ClusterShoot animation. It
 * uses the same condition as the other weapon scripts: the grandparent MouseRotate is controlled,
 * the left mouse button is held, and the parent LookDouble has firetime at or below zero and a
 * number matching shootnumber. Afterwards it calls lookDouble.one(2) or zero(2), chosen by
 * shootnumber.
 */
using UnityEngine;




public class DBClusterMissile : MonoBehaviour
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
					// The missile starts 2.6 ahead, 0.1 up and 0.1 left; the smoke sits further
					// out, 3.4 ahead and 0.1 to the right.
					Instantiate(missile, transform.position + transform.forward * 2.6f + transform.up * 0.1f - transform.right * 0.1f, transform.rotation);
					Instantiate(smokemiss, transform.position + transform.forward * 3.4f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);
					GetComponent<AudioSource>().PlayOneShot(shootsound);
				}
				else
                {
					Instantiate(missile, transform.position + transform.forward * 2.6f + transform.up * 0.1f - transform.right * 0.1f, transform.rotation);
					Instantiate(smokemiss, transform.position + transform.forward * 3.4f + transform.up * 0.1f + transform.right * 0.1f, transform.rotation);
					GetComponent<AudioSource>().PlayOneShot(shootsound);
				}
				GetComponent<Animation>().Play("ClusterShoot");
				// Values other than 0 or 1 skip both calls.
				if (shootnumber == 0)
				{
					lookDouble.one(2);
				}
				if (shootnumber == 1)
				{
					lookDouble.zero(2);
				}
			}
		}




	}
}
