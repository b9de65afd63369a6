using UnityEngine;

public class ScaleEF : MonoBehaviour {

	public float scale = 3.0f;
	public float speed = 0.01f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Growth is per frame; starting at 1, reaching 3 takes about 200 frames.
		if(transform.localScale.x < scale)
		{
			transform.localScale += new Vector3(speed, speed, speed);
		}
		else Destroy(gameObject);
	}
}
