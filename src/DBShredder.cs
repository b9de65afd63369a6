/*
 * Fires a shredder volley of three bullets, a muzzle flash, two shells of one kind and one of
 * another, with sound and a double-speed ShredderShoot animation. Like the cannon it then calls
 * lookDouble.one(1) or zero(1). Unlike the others it first checks its own delayed flag, which must
 * be false.
 */
using UnityEngine;




public class DBShredder : MonoBehaviour
{
	[SerializeField] public GameObject bullet;
	[SerializeField] public GameObject flash;
	[SerializeField] public GameObject shell;
	[SerializeField] public GameObject shell2;
	MouseRotate rider;
	public float attackspeed;
	[HideInInspector] public float firetime;
	public int shootnumber;
	/// <summary>
	/// While this is true, Update does nothing even with the button held.
	/// </summary>
	public bool delayed;
	public AudioClip shootsound;
	LookDouble lookDouble;
	void Start()
    {
		rider = transform.parent.parent.GetComponent<MouseRotate>();
		lookDouble = transform.parent.GetComponent<LookDouble>();
		// Plays the clip at double speed. Start throws if the clip is missing.
		GetComponent<Animation>()["ShredderShoot"].speed = 2.0f;
		
    }

    void Update()
    {
		if (Input.GetMouseButton(0) && delayed == false)
        {
			if (rider.controlled)
            {
				if (lookDouble.number == shootnumber && lookDouble.firetime <= 0.0f)
				{
					GetComponent<Animation>().Play("ShredderShoot");
					// The bullets form a triangle 2.6 ahead: one 0.3 up and 0.1 right, one 0.2
					// left and 0.1 down, and one 0.2 right and 0.1 down.
					Instantiate(bullet, transform.position + transform.forward * 2.6f + transform.up * 0.3f + transform.right * 0.1f, transform.rotation);
					Instantiate(bullet, transform.position + transform.forward * 2.6f - transform.right * 0.2f - transform.up * 0.1f, transform.rotation);
					Instantiate(bullet, transform.position + transform.forward * 2.6f - transform.up * 0.1f + transform.right * 0.2f, transform.rotation);
					Instantiate(flash, transform.position + transform.forward * 4.4f + transform.up * 0.05f, transform.rotation);
					// Shells eject 1.8 ahead: one 0.5 up, and a pair 0.3 up at 0.5 right and 0.5
					// left, the left one using shell2.
					Instantiate(shell, transform.position + transform.forward * 1.8f + transform.up * 0.5f, transform.rotation);
					Instantiate(shell, transform.position + transform.forward * 1.8f + transform.up * 0.3f + transform.right * 0.5f, transform.rotation);
					Instantiate(shell2, transform.position + transform.forward * 1.8f + transform.up * 0.3f - transform.right * 0.5f, transform.rotation);
					GetComponent<AudioSource>().PlayOneShot(shootsound);
					if (shootnumber == 0)
					{
						lookDouble.one(1);
					}
					if (shootnumber == 1)
					{
						lookDouble.zero(1);
					}
				}
				
            }
        }
    }
}
