/*
 * Applies damage from hits to the airhealth of the Target on the parent object. The amount depends
 * on the other object's tag, or on which Hitme method is called.
 */
using UnityEngine;

public class TGTAirself : MonoBehaviour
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
    	tgt.airhealth -= 6;
    }
    public void Hitmewave() {
    	tgt.airhealth -= 3;
    }

	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "Bullet") {

		// The integer Range excludes its maximum, so a bullet deals 3 to 5 damage.
		tgt.airhealth -= Random.Range (3, 6);

		} else if (collision.gameObject.tag == "FlakProj") {

		// Range(1, 2) can only return 1, so flak always deals 1.
		tgt.airhealth -= Random.Range (1, 2);

		}

	}

	void OnTriggerEnter (Collider collider) {

		// Area effects arrive as trigger entries. Each tag has its own damage band, for example
		// 100 to 139 for AOEHMissile and 5 to 9 for AOEFlak.
		if (collider.tag == "AOELCannon") {

		tgt.airhealth -= Random.Range (10, 15);

		} else if (collider.tag == "AOEHCannon") {

		tgt.airhealth -= Random.Range (35, 55);

		} else if (collider.tag == "AOEMissile") {

		tgt.airhealth -= Random.Range (20, 45);

		} else if (collider.tag == "AOEHMissile") {

		tgt.airhealth -= Random.Range (100, 140);

		} else if (collider.tag == "AOEPlasma") {

		tgt.airhealth -= Random.Range (30, 50);

		} else if (collider.tag == "ShockWave") {

		tgt.airhealth -= Random.Range (15, 25);

		} else if (collider.tag == "AOEFlak") {

		tgt.airhealth -= Random.Range (5, 10);

		}
	}
}
