/*
 * Runs a tower's upgrade button with a two-tap confirm. The first tap on an affordable button
 * shows the info panel with current stats and the gain to the next level, and turns the button
 * green. The second tap performs the upgrade. IleMamGolda fills ziz, img, koszt, kup and
 * poziomDzialka before the panel opens. All stats come from TabelaParametrow at poziomDzialka and
 * poziomDzialka + 1. Every show calls bs.UstawDefault first, and the panel colours copy tKasa, so
 * they are green only in confirm state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonUpgrade : MonoBehaviour {

    [HideInInspector]
    public ZnajdzIZniszcz ziz;
    [HideInInspector]
    public IleMamGolda img;
    [HideInInspector]
    public int koszt;

    public TabelaParametrow tp;
    public GameObject infoOBroni;
    public Image infoImage;
    public Text infoNazwaDzialka;
    public Text infoPower;
    public Text infoFireRate;
    public Transform tRodzica;
    [HideInInspector]
    public TypDzialka kup;
    [HideInInspector]
    public int poziomDzialka;
    public GameObject zatwierdz;
    public GameObject ikonka;
    public Image iKasa;
    public Text tKasa;

    /// <summary>
    /// True between the first and second tap. UstawDefault clears it, so any reset from IleMamGolda
    /// cancels a pending confirm.
    /// </summary>
    private bool potwierdzam = false;

    public ButtonSprzedaj bs;

    public void UstawDefault()
    {
        ikonka.SetActive(true);
        zatwierdz.SetActive(false);
        iKasa.color = Color.white;
        tKasa.color = Color.white;
        potwierdzam = false;
    }

    public void UstawPotwierdz()
    {
        ikonka.SetActive(false);
        zatwierdz.SetActive(true);
        iKasa.color = Color.green;
        tKasa.color = Color.green;
        potwierdzam = true;
    }

    /// <summary>
    /// Shows stats for the current level only, with no gain. Called after UstawDefault, so the
    /// copied colour is white.
    /// </summary>
    public void PokazInfoOAktualnymPoziomie()
    {
        bs.UstawDefault();
        infoOBroni.SetActive(true);
        UstawKolor();
        infoOBroni.transform.position = PozycjaInfoOBroni();
        switch (kup)
        {
            case TypDzialka.dzialko:
                infoNazwaDzialka.text = "Cannon";
                infoPower.text = "Power: " + tp.SilaOgniaTurreta(kup, poziomDzialka).ToString("n1");
                break;
            case TypDzialka.laser:
                infoNazwaDzialka.text = "Laser";
                infoPower.text = "Power: " + tp.SilaOgniaTurreta(kup, poziomDzialka).ToString("n1");
                break;
            case TypDzialka.tesla:
                infoNazwaDzialka.text = "Tesla";
                infoPower.text = "Power: " + tp.SredniaSilaOgnia(kup, poziomDzialka).ToString("n1");
                break;
            case TypDzialka.rakieta:
                infoNazwaDzialka.text = "Missile launcher";
                infoPower.text = "Power: " + tp.SilaOgniaTurreta(kup, poziomDzialka).ToString("n1");
                break;
            default:
                break;
        }

        infoFireRate.text = "Fire rate: " + tp.Szybkostrzelnosc(kup, poziomDzialka).ToString("n1");
    }

    /// <summary>
    /// When maloKasy is true, the button never enters confirm state, so tapping again only redraws
    /// the preview and never charges.
    /// </summary>
    public void PokazInfoOBroni(bool maloKasy)
    {
        bs.UstawDefault();
        if (potwierdzam)
        {
            ZrobUpgrade();
            UstawDefault();
            return;
        }

        // Runs before UstawKolor so the panel picks up the green colour set here.
        if (!maloKasy)
            UstawPotwierdz();

        infoOBroni.SetActive(true);
        UstawKolor();
        infoOBroni.transform.position = PozycjaInfoOBroni();
        switch (kup)
        {
            case TypDzialka.dzialko:
                infoNazwaDzialka.text = "Cannon";
                // The gain is next level minus current level. For example, 10 at level 1 and 12.5
                // at level 2 reads "Power: 10.0 +2.5"; "n1" gives one decimal with group
                // separators.
                infoPower.text = "Power: " + tp.SilaOgniaTurreta(kup, poziomDzialka).ToString("n1")
                    + " +" + (tp.SilaOgniaTurreta(kup, poziomDzialka + 1) - tp.SilaOgniaTurreta(kup, poziomDzialka)).ToString("n1");
                break;
            case TypDzialka.laser:
                infoNazwaDzialka.text = "Laser";
                infoPower.text = "Power: " + tp.SilaOgniaTurreta(kup, poziomDzialka).ToString("n1")
                    + " +" + (tp.SilaOgniaTurreta(kup, poziomDzialka + 1) - tp.SilaOgniaTurreta(kup, poziomDzialka)).ToString("n1");
                break;
            case TypDzialka.tesla:
                infoNazwaDzialka.text = "Tesla";
                // Tesla reports SredniaSilaOgnia instead of SilaOgniaTurreta, both here and in the
                // current-level view.
                infoPower.text = "Power: " + tp.SredniaSilaOgnia(kup, poziomDzialka).ToString("n1")
                    + " +" + (tp.SredniaSilaOgnia(kup, poziomDzialka + 1) - tp.SredniaSilaOgnia(kup, poziomDzialka)).ToString("n1");
                break;
            case TypDzialka.rakieta:
                infoNazwaDzialka.text = "Missile launcher";
                infoPower.text = "Power: " + tp.SilaOgniaTurreta(kup, poziomDzialka).ToString("n1")
                    + " +" + (tp.SilaOgniaTurreta(kup, poziomDzialka + 1) - tp.SilaOgniaTurreta(kup, poziomDzialka)).ToString("n1");
                break;
            default:
                break;
        }

        infoFireRate.text = "Fire rate: " + tp.Szybkostrzelnosc(kup, poziomDzialka).ToString("n1")
            + " +" + (tp.Szybkostrzelnosc(kup, poziomDzialka + 1) - tp.Szybkostrzelnosc(kup, poziomDzialka)).ToString("n1");
    }

    /// <summary>
    /// Places the panel a third of the screen width toward the screen centre. With Screen.width
    /// 1200 and parent x 900, sign is 1 and x is 900 - 400 = 500; parent x 300 gives 700. Both
    /// divisions are integer, and the parent position is compared as screen pixels.
    /// </summary>
    private Vector2 PozycjaInfoOBroni()
    {
        Vector2 pozycja = Vector2.zero;
        int sign = tRodzica.position.x > Screen.width / 2 ? 1 : -1;
        pozycja.x = tRodzica.position.x - Screen.width / 3 * sign;
        pozycja.y = tRodzica.position.y + 20;
        return pozycja;
    }

    public void UstawKolor()
    {
        Color c = tKasa.color;
        infoImage.color = c;
        infoNazwaDzialka.color = c;
        infoPower.color = c;
        infoFireRate.color = c;
    }

    /// <summary>
    /// ZabierzGold already calls DezaktywujButtony, which clears IleMamGolda's selection. The
    /// upgrade still works because it uses this button's own ziz copy.
    /// </summary>
    public void ZrobUpgrade()
    {
        img.ZabierzGold(koszt);
        ziz.UpgradujTurreta();
        img.DezaktywujButtony();
        infoOBroni.SetActive(false);
    }
}
