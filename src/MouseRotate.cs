using UnityEngine;

/// <summary>
/// Turns this object around its vertical axis with horizontal mouse movement while controlled is
/// set. Other scripts read controlled to know which rider is active.
/// </summary>
public class MouseRotate : MonoBehaviour
{
	public float speed;

	public bool controlled;
 
	public Transform place;

    private void Start()
    {

		// Every rider starts out uncontrolled, whatever the Inspector value was.
		controlled = false;

		if (tag == "Turret") {
		// Only objects tagged Turret look up a child named Position. If none exists, place becomes
		// null.
		place = transform.Find("Position");
		}

    }

    private void Update()
	{
		if (controlled == true) {
		transform.Rotate (0, Input.GetAxis ("Mouse X") * speed * Time.deltaTime, 0);
		}
	}
}
