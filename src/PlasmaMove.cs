using UnityEngine;

/// <summary>
/// Flies a plasma bolt straight along its local forward axis. When its stability timer runs out or
/// it hits anything, it leaves the prefab behind and destroys itself.
/// </summary>
public class PlasmaMove : MonoBehaviour
{
	public float projectilespeed;

	public GameObject prefab;

	public float stability;

    private void Start()
    {
    }

    private void Update()
    {

    	if (stability > 0.0f) {

    	// stability is the remaining lifetime in seconds. If it starts at zero or below, the bolt
    	// bursts on its first Update.
    	stability -= 1.0f * Time.deltaTime;

    	}

		transform.Translate(0, 0, projectilespeed * Time.deltaTime);

		if (stability <= 0.0f) {
		Instantiate(prefab, transform.position, Quaternion.identity);

		Destroy(gameObject);

		}
	}

	/// <summary>
	/// Every collision triggers the burst, regardless of the other object's tag.
	/// </summary>
	void OnCollisionEnter (Collision collision) {

		Instantiate(prefab, transform.position, Quaternion.identity);

		Destroy(gameObject);

	}
}
