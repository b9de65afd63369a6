/*
 * Shows the end-of-level star rating and a rate prompt. Start shows the rate button only if it was
 * never confirmed and the mission at index 2 has stars saved. UstawGwiazdki switches the filled
 * and empty star objects. Potwierdz saves the flag and the rating, then opens a link for 4 or more
 * stars, or else a thanks panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gwiazdki : MonoBehaviour
{
    public GameObject[] gwiazdkiOn;
    public GameObject[] gwiazdkiOff;
    private int ilePunktow;
    public GameObject panelGwiazdki;
    public GameObject panelDzieki;
    public GameObject buttonRateUs;
    /// <summary>
    /// Compared exactly, so the default 0 or any other stored value counts as never pressed.
    /// </summary>
    private const int wartoscKontrolna = 555;
    // Start is called before the first frame update
    void Start()
    {
        buttonRateUs.SetActive(false);
        if (PlayerPrefs.GetInt("czyWduszonoButton") != wartoscKontrolna&&PlayerPrefs.GetInt("gwiazdki" + 2) > 0)
        {
            buttonRateUs.SetActive(true);
        }
    }

    public void UstawGwiazdki(int ileGwiazdek)
    {
        ilePunktow = ileGwiazdek;
        // Stars before the count show filled and the rest empty. For example, 3 of 5 gives indices
        // 0 to 2 on and 3 to 4 off. The count must not exceed the array lengths.
        for (int i = 0; i < ilePunktow; i++)
        {
            gwiazdkiOn[i].SetActive(true);
            gwiazdkiOff[i].SetActive(false);
        }
        for (int i = ilePunktow; i < gwiazdkiOff.Length; i++)
        {
            gwiazdkiOn[i].SetActive(false);
            gwiazdkiOff[i].SetActive(true);
        }
    }

    public void Potwierdz()
    {
        buttonRateUs.SetActive(false);
        panelGwiazdki.SetActive(false);
        PlayerPrefs.SetInt("czyWduszonoButton" , wartoscKontrolna);
        PlayerPrefs.SetInt("dalGwiazdek" ,ilePunktow);
        // The rating is saved under "dalGwiazdek" before the branch, so a low score is recorded
        // too.
        if (ilePunktow >= 4)
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.PelraNex.TowerDefence3DDesertStrike");
        else
            panelDzieki.SetActive(true);
    }

}
