/*
 * Runs the waves of a level. Start copies UI references from the scene's UstawieniaGry into this
 * object, the KoniecSciezkiOdejmijZycie child and every child RobWave. It totals the vehicles of
 * all waves for PokazSukcesPorazka and shows the start arrows of wave 0. Each PuszczamyWave call
 * counts the running RobWaves down. When none remain, a coroutine runs a three-second countdown
 * with beeps and arrows, then tells every RobWave of wave nrWave to send its enemies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class UruchomWave : MonoBehaviour {

    private GameObject waveTlo;
    private AudioSource beep;
    private Text waveTloText;
    private Text wave;
    private PokazSukcesPorazka psp;
    private UstawieniaGry ug;
    public Fale[] f;
    private int nrWave = 0;
    /// <summary>
    /// The RobWaves of the current wave still running, set to that wave's rw length at launch.
    /// </summary>
    private int ilePuszczonoSciezek = 0;

    private KoniecSciezkiOdejmijZycie ksoz;


	void Start ()
    {
        ug = FindObjectOfType<UstawieniaGry>();
        ug.uw = this;
        ksoz = GetComponentInChildren<KoniecSciezkiOdejmijZycie>();
        RobWave[] rw = GetComponentsInChildren<RobWave>();

        waveTlo = ug.imageAlertZgas;
        beep = waveTlo.GetComponent<AudioSource>();
        waveTloText = ug.nextWave;
        waveTlo.SetActive(false);
        wave = ug.textWave;
        psp = ug.psp;
        ksoz.psp = ug.psp;
        ksoz.SetZycieGracza(ug.ileZyciaNaStart, ug.textZycie);
        foreach (RobWave rws in rw)
        {
            rws.ug = ug;
            rws.img = ug.img;
        }

        WyswietlNrFali(0);

        // Adds up the number of vehicles across all waves, which the result screen expects.
        int ilePojazdowWSumie = 0;
        string czasyFal = "czasy wavow\n";
        for (int i = 0; i < f.Length; i++)
        {
            czasyFal += (i + 1) + ": ";
            for (int r = 0; r < f[i].rw.Length; r++)
            {
                if (f[i].rw[r] != null)
                {
                    czasyFal += f[i].rw[r].IleCzasuTrwaWawe() + " ";
                    ilePojazdowWSumie += f[i].rw[r].SumaPojazdow();
                }
                else
                {
                    czasyFal += "null ";
                }
            }
            czasyFal += "\n";
        }
        psp.IlePojazdowSieSpodziewamy(ilePojazdowWSumie);
        Debug.Log(czasyFal);
        // Passing false keeps the arrows up with no countdown.
        WlaczStrzalki(0, false);
    }

    void WyswietlNrFali(int i)
    {
        wave.text = (i+1) + "/" + f.Length;
    }

    IEnumerator PuszczamyFale(int nrWaveTmp)
    {
        System.GC.Collect();
        // Once nrWaveTmp passes the last wave, nothing more is started.
        if (nrWaveTmp < f.Length)
        {
            if (nrWaveTmp > 0)
            {
                yield return new WaitForSeconds(3f);
            }

            string tekst = "NEXT WAVE IN";
            waveTloText.text = tekst + " 3 SECONDS";
            waveTlo.SetActive(true);
            WlaczStrzalki(nrWaveTmp, true);
            // The label steps from 3 down to 0 one second apart, with four beeps in all counting
            // the final one.
            for (int i = 2; i >= 0 ; i--)
            {
                beep.Play();
                yield return new WaitForSeconds(1f);
                waveTloText.text = tekst + " " + i + " SECONDS";
            }
            beep.Play();
            waveTlo.SetActive(false);
            WyswietlNrFali(nrWaveTmp);
            ilePuszczonoSciezek = f[nrWaveTmp].rw.Length;

            for (int i = 0; i < f[nrWaveTmp].rw.Length; i++)
            {
                f[nrWaveTmp].rw[i].WyslijWrogow();
            }
        }


        yield return null;    
    }

    public void PuszczamyWave(int odejmij)
    {
        // With three RobWaves in a wave the counter starts at 3, and the third call with 1 brings
        // it to 0 and starts the next wave. The very first call passes 0 against a counter of 0,
        // so it starts wave 0 at once.
        ilePuszczonoSciezek -= odejmij;
        if (ilePuszczonoSciezek > 0) return;
        StartCoroutine(PuszczamyFale(nrWave));
        nrWave++;
    }

    public void WlaczStrzalki(int nrWaveTmp, bool czyOdliczac)
    {
        //lista startów
        List<Transform> starty = new List<Transform>();
        //dodaję starty do listy
        for (int i = 0; i < f[nrWaveTmp].rw.Length; i++)
        {
            starty.Add(f[nrWaveTmp].rw[i].punkStartu);
        }

        //szukam powtórzeń i je usuwam (gdy startów jest mniej niż robwave w fali)
        bool usunieto = true;
        // Of any two starts closer than 10 units, the later one in the list is removed: A and B 4
        // units apart keep A.
        while (usunieto)
        {
            usunieto = false;
            foreach (Transform t in starty)
            {
                foreach (Transform ret in starty)
                {
                    if (t != ret &&     //ten sam element, pominąć
                        Vector3.Distance(t.position, ret.position) < 10)
                    {
                        starty.Remove(ret);
                        usunieto = true; //jeżeli usunąłem z listy, to muszę zacząć od nowa, ponieważ modyfikuję wielkość listy startów. Inaczej error.
                        break;
                    }
                }
                if (usunieto) break;
            }
        }

      //  ustawiam strzałki
        int nrStrzalki = 0;
        foreach (Transform t in starty)
        {
            // The number of remaining starts must not exceed strzalka.Length, because each start
            // takes the next arrow slot.
            ug.tStart[nrStrzalki] = t;
            ug.strzalka[nrStrzalki].SetActive(true);
            nrStrzalki++;
        }
        ug.WlaczPokazywanie(czyOdliczac);
    }
}
