using UnityEngine;

/// <summary>
/// The player's look script: while controlled it turns with the mouse and looks for a turret ahead;
/// E takes the turret it points at, and E again gives it back.
/// </summary>
public class Charalook : MonoBehaviour
{
	// True while the player's forward ray meets a turret within reach; read by InfoEnter.
	public static bool pointed;

	public bool controlled = true;

	public float speed = 100;
	public float reach = 10;
	public float minY = -60;
	public float maxY = 60;

	private float yaw;
	private float pitch;
	private MouseRotate turret;
	private Transform standParent;
	private Vector3 standPosition;
	private Quaternion standRotation;

    private void Start()
    {
		pointed = false;
		yaw = transform.localEulerAngles.y;
    }

    private void Update()
	{
		if (controlled == true) {
		yaw += Input.GetAxis ("Mouse X") * speed * Time.deltaTime;
		pitch = Mathf.Clamp(pitch - Input.GetAxis ("Mouse Y") * speed * Time.deltaTime, minY, maxY);
		transform.localEulerAngles = new Vector3(pitch, yaw, 0);

		RaycastHit hit;
		MouseRotate aimed = null;
		if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit, reach) && hit.collider.tag == "Turret") {
		aimed = hit.collider.GetComponent<MouseRotate>();
		}
		pointed = aimed != null;

		if (pointed && Input.GetKeyDown(KeyCode.E)) {
		Enter(aimed);
		}
		} else if (turret != null && Input.GetKeyDown(KeyCode.E)) {
		Leave();
		}
	}

	// The player sits at the turret's seat and turns with it until it leaves.
	void Enter (MouseRotate t) {
		turret = t;
		standParent = transform.parent;
		standPosition = transform.position;
		standRotation = transform.rotation;
		transform.parent = turret.place;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		turret.controlled = true;
		controlled = false;
		pointed = false;
	}

	void Leave () {
		turret.controlled = false;
		turret = null;
		transform.parent = standParent;
		transform.position = standPosition;
		transform.rotation = standRotation;
		controlled = true;
	}
}
