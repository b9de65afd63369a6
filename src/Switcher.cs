/*
 * Swaps between two weapon objects with the 1 and 2 keys, enabling one and disabling the other.
 */
using UnityEngine;

public class Switcher : MonoBehaviour
{
	public Transform[] weapons;

	public int weaponsnumber;
    private void Start()
    {
         
    }

    private void Update()
    {

    	// weapons must hold at least two entries. If both keys go down in the same frame, key 1
    	// wins.
    	if (Input.GetKeyDown(KeyCode.Alpha1) == true) {

    		weapons[0].gameObject.SetActive(true);
    		weapons[1].gameObject.SetActive(false);

    		} else if (Input.GetKeyDown(KeyCode.Alpha2) == true) {

    		weapons[0].gameObject.SetActive(false);
    		weapons[1].gameObject.SetActive(true);

    		}

    }

}
