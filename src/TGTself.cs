/*
 * Applies damage from hits to the ground health of the Target on the parent object. It matches the
 * tag table of TGTAirself except for the AOEFlak and Hitmewave amounts.
 */
using UnityEngine;

public class TGTself : MonoBehaviour
{
	private Target tgt;
    private void Start()
    {
    	tgt = transform.parent.gameObject.GetComponent <Target> ();
    }

    private void Update()
    {

    }

    public void Hitme() {
    	tgt.health -= 6;
    }
    public void Hitmewave() {
    	tgt.health -= 1;
    }

	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "Bullet") {

		// The upper bound is exclusive, so bullets deal 3, 4 or 5.
		tgt.health -= Random.Range (3, 6);

		} else if (collision.gameObject.tag == "FlakProj") {

		// Range(1, 2) always returns 1.
		tgt.health -= Random.Range (1, 2);

		}

	}

	void OnTriggerEnter (Collider collider) {

		if (collider.tag == "AOELCannon") {

		tgt.health -= Random.Range (10, 15);

		} else if (collider.tag == "AOEHCannon") {

		tgt.health -= Random.Range (35, 55);

		} else if (collider.tag == "AOEMissile") {

		tgt.health -= Random.Range (20, 45);

		} else if (collider.tag == "AOEHMissile") {

		tgt.health -= Random.Range (100, 140);

		} else if (collider.tag == "AOEPlasma") {

		tgt.health -= Random.Range (30, 50);

		} else if (collider.tag == "ShockWave") {

		tgt.health -= Random.Range (15, 25);

		} else if (collider.tag == "AOEFlak") {

		// Unlike the air version, AOEFlak deals a fixed 1 here.
		tgt.health -= Random.Range (1, 2);

		}
	}
}
