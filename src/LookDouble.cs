/*
 * Pitches this object up and down with the mouse while the parent MouseRotate is controlled. It
 * also runs a firetime countdown that zero and one restart from attackspeed, and they record the
 * chosen number.
 */
using UnityEngine;

public class LookDouble : MonoBehaviour
{
	private float rotator;

	public float rotationspeed = 300;
	public float minY = -10;
	public float maxY = 30;

	public int number;

	public int weaponnumber;

	[HideInInspector]

	public float firetime;

	public float attackspeed;

	private MouseRotate rider;

    private void Start()
    {
         rider = transform.parent.GetComponent<MouseRotate>();
    }

    private void Update()
    {
    	// firetime drops by one per second and is held at zero rather than going negative.
    	if (firetime > 0.0f) {

    	firetime -= 1.0f * Time.deltaTime;

    	} else {

    	firetime = 0.0f;

    	}

    	if (rider.controlled == true) {
    	// Mouse Y is inverted and scaled by a fixed 100. For example, an input of 0.5 over a 0.02
    	// s frame lowers rotator by 1.
    	rotator -= Input.GetAxis("Mouse Y") * Time.deltaTime * 100;

		// The clamp to the minY to maxY range, by default -10 to 30 degrees, keeps the pitch
		// bounded.
		rotator = Mathf.Clamp(rotator, minY, maxY);

		// Only the local x angle is driven. The current y is kept and z is zeroed.
		transform.localEulerAngles = new Vector3(rotator, transform.localEulerAngles.y, 0);
    	}
    }

    /// <summary>
    /// Both set number and restart firetime; the weapon argument is ignored.
    /// </summary>
    public void zero (int weapon) {

    	number = 0;

    	firetime = attackspeed;

    }
    public void one (int weapon) {

    	number = 1;

    	firetime = attackspeed;
    	
    }

}
