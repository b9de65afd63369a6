using UnityEngine;

public class AutoRotate : MonoBehaviour {

	public float speed = 2.0f;
	public Vector3 direction = Vector3.up;
	
	// Update is called once per frame
	void Update () {
       
        // Time.deltaTime makes speed degrees per second, independent of frame rate.
        transform.Rotate(direction * speed * Time.deltaTime);
	}
}
