/*
 * Watches either health or airhealth, depending on airmode. When the watched pool reaches zero, it
 * spawns one explosion, hides tgt, waits 5 seconds, then shows tgt again and refills that pool
 * from enemyhealth. TGTself and TGTairself lower these pools.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
	public Transform tgt;

	public int enemyhealth;

	[HideInInspector]
	public int health;

	[HideInInspector]
	public int airhealth;

	private float spawntime;

	private bool spawning;

	public GameObject eexploder;

	public bool airmode;

    private void Start()
    {
		spawning = false;

    	spawntime = 5.0f;

		health = enemyhealth;

		airhealth = enemyhealth;
         
    }


    private void Update()
    {

    	if (airmode == true) {

		if (airhealth <= 0) {

			// The spawning flag stops the explosion from repeating on later frames while health
			// stays at or below zero.
			if (spawning != true) {

		Instantiate(eexploder, tgt.position, tgt.rotation);

			}

		// This runs every frame until respawn, which keeps tgt hidden.
		tgt.gameObject.SetActive(false);
		spawning = true;

		}

    	} else if (airmode == false) {

		if (health <= 0) {

			if (spawning != true) {

		Instantiate(eexploder, tgt.position, tgt.rotation);

			}

		tgt.gameObject.SetActive(false);
		spawning = true;

		}

    	}

    	if (spawning == true) {

			spawntime -= 1.0f * Time.deltaTime;

		}

		// Only the pool selected by airmode is refilled. The other keeps whatever damage it has
		// taken.
		if (spawntime <= 0.0f) {

		tgt.gameObject.SetActive(true);
		spawning = false;
		spawntime = 5.0f;

    	if (airmode == false) {
		health = enemyhealth;
		} else if (airmode == true) {
		airhealth = enemyhealth;			
		}

		}
    }

}
