/*
 * Shows the weapon-selection prompt while the Charalook on players reports controlled, and clears
 * the text otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShow : MonoBehaviour
{
    public Text text;

    public GameObject players;

    private Charalook con;

    private void Start()
    {
        // Replaces any Inspector-assigned Text with the one on this object.
        text = GetComponent<Text>();

        if (players != null) {

        con = players.GetComponent<Charalook> ();

    	}

    }

    private void Update()
    {

    	// players must be assigned, because con stays null otherwise and is read every frame.
    	if (con.controlled == true) {

        text.text = "Press 1, 2, 3, or 4 to Select Weapons";

    	} else {

    	text.text = string.Empty;

    	}

    }
}
