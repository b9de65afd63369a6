using UnityEngine;

/// <summary>
/// Yaws this object with horizontal mouse movement while controlled is set. Unlike MouseRotate, it
/// keeps the Inspector value for controlled at start.
/// </summary>
public class TurretMouseRotate : MonoBehaviour
{
	public float speed;

	public bool controlled;

    private void Start()
    {
     
    }

    private void Update()
	{
		if (controlled == true) {
		transform.Rotate (0, Input.GetAxis ("Mouse X") * speed * Time.deltaTime, 0);
		}
	}
}
