using UnityEngine;

public class ObracanieDoKamery : MonoBehaviour {

	// Update is called once per frame
	void LateUpdate () {

        Vector3 pozycjaKamery = Camera.main.transform.position;
        // Uses the camera's x and y but keeps its own z.
        transform.LookAt(new Vector3(pozycjaKamery.x, pozycjaKamery.y, transform.position.z));

	}
}
