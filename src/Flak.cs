/*
 * Drives one flak fragment. It is pushed forward with a random sideways spread and lives for a
 * random time. When it is destroyed, for any reason, it leaves the prefab behind.
 */
using UnityEngine;

public class Flak : MonoBehaviour
{
	public float bulletspeed;

	[HideInInspector]
	public float randomnum;
	private void Start()
    {
		// The sideways components are integers from -500 to 499, and the forward push is
		// bulletspeed.
		GetComponent <Rigidbody>().AddRelativeForce (Random.Range (-500, 500), Random.Range (-500, 500), bulletspeed);

		randomnum = Random.Range (0.8f, 2.0f);
    }

    private void Update()
    {
		// Uses the lifetime rolled in Start, which is between 0.8 and 2.0 seconds.
		Destroy (gameObject, randomnum);
  	}
	public GameObject prefab;

	void OnCollisionEnter (Collision collision) {
		// Hits on other FlakProj objects are ignored, so fragments do not end each other.
		if (collision.gameObject.tag != "FlakProj") {
			Destroy (gameObject);

		}

	}

	void OnDestroy () {

		// Runs on both the timeout and the collision path, so either one spawns the prefab.
		Instantiate(prefab, transform.position, Quaternion.identity);

	}

}
