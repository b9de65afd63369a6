/*
 * Launches a bullet with a random sideways spread and a forward force of 6000. It disappears after
 * 3 s or explodes on contact with anything that is not another bullet or flak.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{

	public GameObject explo;

    private void Start()
    {
		GetComponent<Rigidbody>().AddRelativeForce (Random.Range (-175, 175), Random.Range (-175, 175), 6000);

    }

    private void Update()
    {
		Destroy (gameObject, 3.0f);

    }

	void OnCollisionEnter (Collision collision) {
		// Bullets and flak pass each other without detonating.
		if (collision.gameObject.tag != "Bullet" && collision.gameObject.tag != "FlakProj") {

		Destroy (gameObject);
		// Destroy takes effect after the frame, so the position is still valid here for the
		// explosion.
		Instantiate(explo, transform.position, Quaternion.identity);

		}

	}

}
