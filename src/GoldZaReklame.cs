/*
 * A reward-ad dialog. WlaczZapytanie opens the question with the yes button and a blocking button
 * behind it. PokaReklameZNagroda asks Reklama to show an ad, or shows a no-ad message with OK.
 * ReklamaSukces pays 25 through the IleMamGolda on this object and leaves only OK.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldZaReklame : MonoBehaviour
{
    IleMamGolda img;
    public GameObject zapytanie;
    public Text tekstKomunikatu;
    public GameObject ok;
    public GameObject tak;
    public GameObject buttonZebyNieKlikac;
    public Reklama r;

    int ileGoldaZaObejzenieDoKonca = 25;
    int ileGoldaZaSkipnietaReklame = 5;

    // Start is called before the first frame update
    void Start()
    {
        buttonZebyNieKlikac.SetActive(false);
        zapytanie.SetActive(false);
        img = GetComponent<IleMamGolda>();
    }

    public void WlaczZapytanie()
    {
        buttonZebyNieKlikac.SetActive(true);
        tekstKomunikatu.text = "Watch the advertisment to the end to receive " + ileGoldaZaObejzenieDoKonca + " energy for upgrades";
        zapytanie.SetActive(true);
        tak.SetActive(true);
        ok.SetActive(false);

    }

    public void PokaReklameZNagroda()
    {
        // When no Reklama is assigned, it is searched for in the scene; if none is found, the
        // no-ad message is shown.
        if (r == null)
            r = FindObjectOfType<Reklama>();

        if (r != null && r.CzyJestReklamaZnagroda())
            r.PokazReklameZnagroda();
        else
        {
            tekstKomunikatu.text = "In this moment there is no advertisment";
            tak.SetActive(false);
            ok.SetActive(true);
        }

    }

    public void ReklamaSukces()
    {
        // DajMiGoldZReklamy updates the gold text but does not redraw the build or upgrade
        // buttons.
        img.DajMiGoldZReklamy(ileGoldaZaObejzenieDoKonca);
        tekstKomunikatu.text = "You received  " + ileGoldaZaObejzenieDoKonca + " energy";
        Koniec();
    }

    void Koniec()
    {
        tak.SetActive(false);
        ok.SetActive(true);
    }
}
