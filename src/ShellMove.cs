/*
 * Ejects a spent shell with a random push and spin, then removes it after 3 seconds.
 */
using UnityEngine;

public class ShellMove : MonoBehaviour
{

	public bool reversed;
    private void Start()
    {
    	if (reversed == false) {
		// This pushes along local +x and up, with a spin about y. The reversed branch pushes along
		// -x with a smaller spin range.
		GetComponent<Rigidbody>().AddRelativeForce (Random.Range (1750, 2000), Random.Range (1500, 2000), 0);
		GetComponent<Rigidbody>().AddTorque (0, Random.Range (-10000, 10000), 0);
		} else {
		GetComponent<Rigidbody>().AddRelativeForce (-Random.Range (1500, 2000), Random.Range (1500, 2000), 0);
		GetComponent<Rigidbody>().AddTorque (0, Random.Range (-7000, 7000), 0);
		}
    }

    private void Update()
    {
		Destroy (gameObject, 3.0f);
    }


}
