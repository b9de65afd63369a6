/*
 * Grows this object uniformly every frame and has it destroyed shortly after.
 */
using UnityEngine;

public class Expanduh : MonoBehaviour
{
	public float AOETime;
    private void Start()
    {
        
         
    }

    private void Update()
    {
		// The growth is per frame, not per second: with AOETime 0.05, each axis gains 0.5 on every
		// frame.
		transform.localScale += new Vector3 (AOETime * 10.0f, AOETime * 10.0f, AOETime * 10.0f);

		Destroy (gameObject, 0.1f);
	}
}
