/*
 * Shows a rate button once the gwiazdki2 star record is above zero, until it has been pressed;
 * pressing stores 555 under czyWduszonoButton, opens a store page and hides the button.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {

    public GameObject button;
    const int wartoscKontrolna = 555;

	// Use this for initialization
	void Start () {
        button.SetActive(false);

        if(PlayerPrefs.GetInt("czyWduszonoButton") != wartoscKontrolna)
        {
            if(PlayerPrefs.GetInt("gwiazdki2") > 0)
            {
                button.SetActive(true);
            }
        }

	}

    public void NacisnietoButton()
    {
        PlayerPrefs.SetInt("czyWduszonoButton", wartoscKontrolna);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.PelraNex.TowerDefence3DDesertStrike");

        button.SetActive(false);
    }
	
}
