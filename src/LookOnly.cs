/*
 * Pitches this object with the mouse, clamped between minY and maxY, while the MouseRotate on the
 * assigned rideobject is controlled.
 */
using UnityEngine;

public class LookOnly : MonoBehaviour
{
	private float rotator;

	public GameObject rideobject;

	public float rotationspeed = 300;
	public float minY = -10;
	public float maxY = 30;

	private MouseRotate rider;

    private void Start()
    {
         // rideobject must be set and carry a MouseRotate, since Update reads rider every frame.
         rider = rideobject.GetComponent<MouseRotate>();
    }
    private void Update()
    {

    	if (rider.controlled == true) {
    	rotator -= Input.GetAxis("Mouse Y") * Time.deltaTime * 100;

		rotator = Mathf.Clamp(rotator, minY, maxY);

		// The accumulated pitch replaces the local x angle and zeroes z.
		transform.localEulerAngles = new Vector3(rotator, transform.localEulerAngles.y, 0);
    	}
    }

}
