/*
 * Sets up a menu mission button. It shows "Mission n+1" for the 0-based scenaNr, and locks the
 * button when the previous mission has no saved stars. Otherwise it shows that mission's stars
 * from the "gwiazdki" prefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GwiazdkiWMenu : MonoBehaviour
{
    public int scenaNr;
    public Image[] gwiazkiON;
    public Image[] gwiazkiOFF;
    public Image zamkniete;
    private Text t;
    public GameObject tloPodGwiazdki;

    // Start is called before the first frame update
    void Start()
    {
        t = GetComponentInChildren<Text>();
        t.text = "Mission " + (scenaNr + 1);

        int ileGwiazdekPoprzedniej = 0;

        // Mission 0 is never locked. A missing key reads as 0, so a mission stays locked until the
        // one before it earns a star.
        if (scenaNr > 0)
            ileGwiazdekPoprzedniej = PlayerPrefs.GetInt("gwiazdki" + (scenaNr - 1));

        if (scenaNr > 0 && ileGwiazdekPoprzedniej == 0)
        {
            zamkniete.enabled = true;
            Button b = GetComponent<Button>();
            b.enabled = false;
            tloPodGwiazdki.SetActive(false);
        }
        else
        {
            tloPodGwiazdki.SetActive(true);
            zamkniete.enabled = false;
            int ile = PlayerPrefs.GetInt("gwiazdki" + scenaNr);
            // With 2 saved stars out of 3 images, images 0 and 1 are on and image 2 is off.
            for (int i = 0; i < ile; i++)
            {
                gwiazkiON[i].enabled = true;
                gwiazkiOFF[i].enabled = false;
            }
            for (int i = ile; i < gwiazkiOFF.Length; i++)
            {
                gwiazkiON[i].enabled = false;
                gwiazkiOFF[i].enabled = true;
            }
        }
    }
}
