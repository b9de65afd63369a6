/*
 * Ends a level as victory or defeat: OdejmijPojazd counts vehicles down from the total given to
 * IlePojazdowSieSpodziewamy and declares success at zero, while PokazSukces(false) reports a loss.
 * Both outcomes store per-level results in PlayerPrefs under the level number read from scenaNr,
 * send an analytics event, save energy through ug, switch the listed objects on or off, and stop
 * time via css after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class PokazSukcesPorazka : MonoBehaviour {

    [HideInInspector]
    public bool niePokazujNigdyNextLevel;

    public Text t;
    public Image zwyciestwo;
    public Image kleska;
    public CzasStartStop css;
    int ilePojazdowMaWyjechac;
    public GameObject[] wylaczTeObiekty;
    public GameObject[] wlaczTeObiekty;
    public Image[] gwiazkiON;
    public Image[] gwiazkiOFF;
    KoniecSciezkiOdejmijZycie ksoz;

    [HideInInspector]
    public UstawieniaGry ug;

    public GameObject buttonNextLevel;

    [HideInInspector]
    public AudioSource utrataZycia;
    public AudioSource przegrana;
    public AudioSource wygrana;

    void Start()
    {
        utrataZycia = GetComponent<AudioSource>();
    }

    public void IlePojazdowSieSpodziewamy(int ile)
    {
        ilePojazdowMaWyjechac = ile;
    }
	
	public void OdejmijPojazd()
    {
        ilePojazdowMaWyjechac--;
        // Any call that leaves the count at zero or below shows success, so calls past zero repeat
        // it.
        if(ilePojazdowMaWyjechac <= 0)
        {
            PokazSukces(true);
        }
    }

    public void PokazSukces(bool sukces)
    {

        int n = PlayerPrefs.GetInt("scenaNr");

        if (sukces)
        {
            KoniecSciezkiOdejmijZycie koniecSciezki = FindObjectOfType<KoniecSciezkiOdejmijZycie>();
            int ileZycia = ug.ileZyciaNaStart;
            int gracznaStanieZycia = koniecSciezki.zycieGracza;

            // Stars come from remaining life with integer halving: start 10, life 9 gives 3 (over
            // 0, over 5, at least 9); life 5 gives 1; life 0 gives none.
            int ile = 0;

            if (gracznaStanieZycia > 0)
            {
                ile++;

            }
            if (gracznaStanieZycia > (ileZycia / 2))
            {
                ile++;
            }
            if (gracznaStanieZycia >= (ileZycia - 1))
            {
                ile++;
            }

            // gwiazkiON needs at least as many entries as the star count, up to 3.
            for(int i = 0; i < ile; i++)
            {
                gwiazkiON[i].enabled = true;
            }

            for (int i = ile; i < gwiazkiOFF.Length; i++)
            {
                gwiazkiOFF[i].enabled = true;
            }

            // The stored best only rises; an equal or higher count overwrites it.
            if (PlayerPrefs.GetInt("gwiazdki" + n) <= ile)
            {
                PlayerPrefs.SetInt("gwiazdki" + n, ile);
            }

            var ev_data = new Dictionary<string, object>();
            ev_data.Add("Level_" + n, ile);
            Analytics.CustomEvent("Ile Gwiazdek", ev_data);

            // A win resets this level's loss counter, which the failure branch increments.
            PlayerPrefs.SetInt("przegrana_" + n, 0);
            ug.ZapiszEnergie(true);

            // The victory screen appears one second later, while the failure screen below is shown
            // at once.
            StartCoroutine(Wygrana());
        }
        else
        {
            // Failure path: the UI switches immediately, all stars show as empty, and time is
            // stopped three seconds later.
            utrataZycia.Stop();

            ug.ZapiszEnergie(false);

            foreach (GameObject g in wylaczTeObiekty)
            {
                if (g != null)
                {
                    g.SetActive(false);
                }
            }
            foreach (GameObject g in wlaczTeObiekty)
            {
                if (g != null)
                {
                    g.SetActive(true);
                }
            }
            buttonNextLevel.SetActive(false);

            t.text = "FAIL";
            zwyciestwo.enabled = false;
            kleska.enabled = true;
            for (int i = 0; i < gwiazkiOFF.Length; i++)
            {
                gwiazkiOFF[i].enabled = true;
            }

            int ilePrzegranych = PlayerPrefs.GetInt("przegrana_" + n);
            ilePrzegranych++;
            PlayerPrefs.SetInt("przegrana_" + n, ilePrzegranych);

            var ev_data = new Dictionary<string, object>();
            ev_data.Add("Level_" + n, 0);
            Analytics.CustomEvent("Ile Gwiazdek", ev_data);

            
            przegrana.Play();

            StartCoroutine(ZatrzymajCzas());
        }
    }

    IEnumerator Wygrana()
    {
        yield return new WaitForSeconds(1f);

        foreach (GameObject g in wylaczTeObiekty)
        {
            if (g != null)
            {
                g.SetActive(false);
            }
        }
        foreach (GameObject g in wlaczTeObiekty)
        {
            if (g != null)
            {
                g.SetActive(true);
            }
        }
        // The next-level button stays hidden whenever niePokazujNigdyNextLevel is set.
        buttonNextLevel.SetActive(!niePokazujNigdyNextLevel);

        t.text = "VICTORY";
        zwyciestwo.enabled = true;
        kleska.enabled = false;
        wygrana.Play();
        css.CzasStop();
    }

    IEnumerator ZatrzymajCzas()
    {
        yield return new WaitForSeconds(3f);
        css.CzasStop();
    }

}
