/*
 * Moves a shockwave backward along its local z axis and removes it after 5 seconds.
 */
using UnityEngine;

public class ShockwaveProj : MonoBehaviour
{
	public float projectilespeed;
    private void Start()
    {

    }

    private void Update()
    {
		transform.Translate(0, 0, -projectilespeed * Time.deltaTime);
		Destroy (gameObject, 5.0f);
    }


}
