/*
 * Holds the player's gold, shows it in the Text on this object, and drives the build panel and the
 * upgrade/sell panel. Start reads allowed weapons and starting gold from UstawieniaGry and prices
 * from TabelaParametrow, then hands itself to every button as img. AktywujButtonyKupowania and
 * AktywujButtonyUpgrade set the selection: ziz, pozycjaPanelu, the flags and the upgrade data.
 * DezaktywujButtony clears it. ZbadajCoMozeBycWyswietlone redraws both panels from that state
 * after every gold or selection change.
 */
using UnityEngine;
using UnityEngine.UI;

public class IleMamGolda : MonoBehaviour
{
    Text tx;
    public PokazSukcesPorazka sukcesPorazka;
    /// <summary>
    /// Replaced in Start by ug.ileGoldaNaStart.
    /// </summary>
    private int forsa = 1;
    public GameObject panelZakup;
    public GameObject panelUpgrade;
    public GameObject lacznikZakup;
    public GameObject lacznikUpgrade;
    public GameObject buttonDzialko;
    public GameObject buttonLaser;
    public GameObject buttonTesla;
    public GameObject buttonRakiety;
    public GameObject buttonDzialkoMaloKasy;
    public GameObject buttonLaserMaloKasy;
    public GameObject buttonTeslaMaloKasy;
    public GameObject buttonRakietyMaloKasy;
    public GameObject buttonDzialkoNA;
    public GameObject buttonLaserNA;
    public GameObject buttonTeslaNA;
    public GameObject buttonRakietyNA;
    public GameObject przyciskPodSpodemZ;
    public GameObject przyciskPodSpodemU;
    public GameObject buttonUpgrade;
    public GameObject buttonSprzedaj;
    public GameObject buttonUpgradeMaloKasy;
    public GameObject reklama;
    public GameObject infoOBroni;
    Text upgradeText;
    Text upgradeTextMaloKasy;
    Text sellText;
    Text kupDzialko;
    Text kupRakieta;
    Text kupTesla;
    Text kupLaser;
    Text kupDzialkoMaloKasy;
    Text kupRakietaMaloKasy;
    Text kupTeslaMaloKasy;
    Text kupLaserMaloKasy;
    TabelaParametrow tp;
    /// <summary>
    /// Copied from UstawieniaGry. False shows the NA variant of that weapon's button.
    /// </summary>
    private bool dzialko;
    private bool rakiety;
    private bool tesla;
    private bool laser;
    private int kosztDzialka;
    private int kosztRakiety;
    private int kosztTesli;
    private int kosztLasera;
    /// <summary>
    /// These flags decide which panel the redraw may show. Both are cleared by DezaktywujButtony.
    /// </summary>
    private bool czyWTrakcieZakupow;
    private bool czyWTrakcieUpgrade;
    private ZnajdzIZniszcz ziz;
    /// <summary>
    /// Screen position of the open panel. Zero means nothing is open.
    /// </summary>
    private Vector2 pozycjaPanelu;
    private ButtonKupMnie bkmDzialko;
    private ButtonKupMnie bkmRakiety;
    private ButtonKupMnie bkmTesla;
    private ButtonKupMnie bkmLaser;
    private ButtonUpgrade bu;
    private ButtonSprzedaj bs;
    /// <summary>
    /// Both default to -1 when AktywujButtonyUpgrade gets no values. The redraw treats kosztUpgrade
    /// -1 as no upgrade.
    /// </summary>
    private int cenaSprzedazy;
    private int kosztUpgrade;
    public UstawieniaGry ug;
    private int poziomDzialka;
    private TypDzialka td;

    // Start is called before the first frame update
    void Start()
    {
        // TabelaParametrow must sit on this same object.
        tp = GetComponent<TabelaParametrow>();
        dzialko = ug.pozwolDzialko;
        rakiety = ug.pozwolRakiety;
        tesla = ug.pozwolTesla;
        laser = ug.pozwolLaser;
        forsa = ug.ileGoldaNaStart;
        tx = GetComponent<Text>();
        tx.text = forsa + "";
        kupDzialko = buttonDzialko.GetComponentInChildren<Text>();
        kupRakieta = buttonRakiety.GetComponentInChildren<Text>();
        kupTesla = buttonTesla.GetComponentInChildren<Text>();
        kupLaser = buttonLaser.GetComponentInChildren<Text>();
        kupDzialkoMaloKasy = buttonDzialkoMaloKasy.GetComponentInChildren<Text>();
        kupRakietaMaloKasy = buttonRakietyMaloKasy.GetComponentInChildren<Text>();
        kupTeslaMaloKasy = buttonTeslaMaloKasy.GetComponentInChildren<Text>();
        kupLaserMaloKasy = buttonLaserMaloKasy.GetComponentInChildren<Text>();
        kosztDzialka = tp.IleKosztujeZakup(TypDzialka.dzialko);
        kosztRakiety = tp.IleKosztujeZakup(TypDzialka.rakieta);
        kosztTesli = tp.IleKosztujeZakup(TypDzialka.tesla);
        kosztLasera = tp.IleKosztujeZakup(TypDzialka.laser);
        
        // Each short-of-gold variant shows the same price as its buyable twin.
        kupDzialko.text = "" + kosztDzialka;
        kupDzialkoMaloKasy.text = kupDzialko.text;
        kupRakieta.text = "" + kosztRakiety;
        kupRakietaMaloKasy.text = kupRakieta.text;
        kupTesla.text = "" + kosztTesli;
        kupTeslaMaloKasy.text = kupTesla.text;
        kupLaser.text = "" + kosztLasera;
        kupLaserMaloKasy.text = kupLaser.text;
        bkmDzialko = buttonDzialko.GetComponent<ButtonKupMnie>();
        bkmRakiety = buttonRakiety.GetComponent<ButtonKupMnie>();
        bkmTesla = buttonTesla.GetComponent<ButtonKupMnie>();
        bkmLaser = buttonLaser.GetComponent<ButtonKupMnie>();
        bu = buttonUpgrade.GetComponent<ButtonUpgrade>();
        bs = buttonSprzedaj.GetComponent<ButtonSprzedaj>();
        upgradeText = buttonUpgrade.GetComponentInChildren<Text>();
        upgradeTextMaloKasy = buttonUpgradeMaloKasy.GetComponentInChildren<Text>();
        sellText = buttonSprzedaj.GetComponentInChildren<Text>();
        // Every button gets this back-reference here. A click before Start has run would find img
        // unset.
        bu.img = this;
        bs.img = this;
        bkmDzialko.img = this;
        bkmRakiety.img = this;
        bkmTesla.img = this;
        bkmLaser.img = this;

    }


    /// <summary>
    /// Unlike DajMiGold, this does not redraw, so an open panel keeps its old button variants.
    /// </summary>
    public void DajMiGoldZReklamy(int ile)
    {
        forsa += ile;
        tx.text = forsa + "";
    }

    /// <summary>
    /// Income that is not a sale also calls OdejmijPojazd, once per call. The redraw then flips
    /// buttons between buyable and short.
    /// </summary>
    public void DajMiGold(int ile, bool sprzedaz)
    {
        if (!sprzedaz)
            sukcesPorazka.OdejmijPojazd();
        forsa += ile;
        tx.text = forsa + "";
        ZbadajCoMozeBycWyswietlone();
    }

    /// <summary>
    /// Spending also closes every panel through DezaktywujButtony.
    /// </summary>
    public void ZabierzGold(int ile)
    {
        forsa -= ile;
        tx.text = forsa + "";
        DezaktywujButtony();
    }

    /// <summary>
    /// Builds both panels from the current state. A panel is shown only with a selected spot and a
    /// non-zero position, so pozycjaPanelu = zero acts as "nothing open".
    /// </summary>
    private void ZbadajCoMozeBycWyswietlone()
    {
        if (czyWTrakcieZakupow && ziz != null && pozycjaPanelu != Vector2.zero)
        {
            panelZakup.transform.position = pozycjaPanelu;
            przyciskPodSpodemZ.SetActive(true);
            lacznikZakup.SetActive(true);
            // Gives the buy buttons the selected spot, so a purchase goes to it.
            bkmDzialko.ziz = ziz;
            bkmLaser.ziz = ziz;
            bkmRakiety.ziz = ziz;
            bkmTesla.ziz = ziz;
            if (dzialko)
            {
                buttonDzialkoNA.SetActive(false);
                // Exactly one variant shows per weapon. With forsa 90 and a price of 100, the
                // short button shows. At forsa 100, the buyable one shows.
                buttonDzialko.SetActive(forsa >= kosztDzialka);
                buttonDzialkoMaloKasy.SetActive(forsa < kosztDzialka);
            }
            else
            {
                buttonDzialkoNA.SetActive(true);
                buttonDzialko.SetActive(false);
                buttonDzialkoMaloKasy.SetActive(false);
            }
            if (rakiety)
            {
                buttonRakietyNA.SetActive(false);
                buttonRakiety.SetActive(forsa >= kosztRakiety);
                buttonRakietyMaloKasy.SetActive(forsa < kosztRakiety);
            }
            else
            {
                buttonRakietyNA.SetActive(true);
                buttonRakiety.SetActive(false);
                buttonRakietyMaloKasy.SetActive(false);
            }
            if (tesla)
            {
                buttonTeslaNA.SetActive(false);
                buttonTesla.SetActive(forsa >= kosztTesli);
                buttonTeslaMaloKasy.SetActive(forsa < kosztTesli);
            }
            else
            {
                buttonTeslaNA.SetActive(true);
                buttonTesla.SetActive(false);
                buttonTeslaMaloKasy.SetActive(false);
            }
            if (laser)
            {
                buttonLaserNA.SetActive(false);
                buttonLaser.SetActive(forsa >= kosztLasera);
                buttonLaserMaloKasy.SetActive(forsa < kosztLasera);
            }
            else
            {
                buttonLaserNA.SetActive(true);
                buttonLaser.SetActive(false);
                buttonLaserMaloKasy.SetActive(false);
            }
        }
        else
        {
            // With no selection, all twelve buy variants, the under-button and the connector are
            // hidden.
            buttonDzialko.SetActive(false);
            buttonLaser.SetActive(false);
            buttonTesla.SetActive(false);
            buttonRakiety.SetActive(false);
            buttonDzialkoMaloKasy.SetActive(false);
            buttonLaserMaloKasy.SetActive(false);
            buttonTeslaMaloKasy.SetActive(false);
            buttonRakietyMaloKasy.SetActive(false);
            buttonDzialkoNA.SetActive(false);
            buttonLaserNA.SetActive(false);
            buttonTeslaNA.SetActive(false);
            buttonRakietyNA.SetActive(false);
            przyciskPodSpodemZ.SetActive(false);
            lacznikZakup.SetActive(false);
        }

        if (czyWTrakcieUpgrade && ziz != null && pozycjaPanelu != Vector2.zero)
        {
            panelUpgrade.transform.position = pozycjaPanelu;
            przyciskPodSpodemU.SetActive(true);
            lacznikUpgrade.SetActive(true);
            lacznikUpgrade.transform.position = pozycjaPanelu;

            // Copies the selection into the upgrade and sell buttons, which act on it later
            // without asking again.
            bu.ziz = ziz;
            bs.ziz = ziz;
            bs.koszt = cenaSprzedazy;
            bu.koszt = kosztUpgrade;
            bu.poziomDzialka = poziomDzialka;
            bu.kup = td;

            upgradeText.text = kosztUpgrade + "";
            upgradeTextMaloKasy.text = upgradeText.text;
            sellText.text = cenaSprzedazy + "";
            // -1 hides both upgrade variants while sell stays visible. Otherwise, with forsa 50, a
            // cost of 60 shows the short variant and a cost of 50 shows the buyable one, because
            // the test is strict >.
            if (kosztUpgrade == -1)
            {
                buttonUpgrade.SetActive(false);
                buttonUpgradeMaloKasy.SetActive(false);
            }
            else if (kosztUpgrade > forsa)
            {
                buttonUpgrade.SetActive(false);
                buttonUpgradeMaloKasy.SetActive(true);
            }
            else
            {
                buttonUpgrade.SetActive(true);
                buttonUpgradeMaloKasy.SetActive(false);
            }

            buttonSprzedaj.SetActive(true);
        }
        else
        {
            lacznikUpgrade.SetActive(false);
            przyciskPodSpodemU.SetActive(false);
            buttonUpgrade.SetActive(false);
            buttonSprzedaj.SetActive(false);
            buttonUpgradeMaloKasy.SetActive(false);
        }
    }



    /// <summary>
    /// Clears the selection and redraws, which hides everything because ziz is null and
    /// pozycjaPanelu is zero.
    /// </summary>
    public void DezaktywujButtony()
    {
        // Also hides the ad button and info panel, which the redraw leaves untouched.
        reklama.SetActive(false);
        infoOBroni.SetActive(false);
        lacznikZakup.SetActive(false);
        lacznikUpgrade.SetActive(false);
        ziz = null;
        czyWTrakcieZakupow = false;
        czyWTrakcieUpgrade = false;
        pozycjaPanelu = Vector2.zero;
        ZbadajCoMozeBycWyswietlone();
    }

    /// <summary>
    /// Redraws first so the buy buttons receive ziz, then resets their confirm state.
    /// </summary>
    public void AktywujButtonyKupowania(ZnajdzIZniszcz zizT, Vector2 pozycjaPaneluT)
    {
        czyWTrakcieZakupow = true;
        ziz = zizT;
        pozycjaPanelu = pozycjaPaneluT;
        ZbadajCoMozeBycWyswietlone();
        bkmLaser.UstawDefault();
        bkmDzialko.UstawDefault();
        bkmRakiety.UstawDefault();
        bkmTesla.UstawDefault();
    }

    /// <summary>
    /// The defaults give cost and price -1, level 0 and dzialko when the caller passes nothing.
    /// </summary>
    public void AktywujButtonyUpgrade(ZnajdzIZniszcz zizT, Vector2 pozycjaPaneluT, int kosztupgradeT = -1, int cenaSprzedazyT = -1, int poziomDzialkaTmp = 0, TypDzialka tDzialka = TypDzialka.dzialko)
    {
        td = tDzialka;
        poziomDzialka = poziomDzialkaTmp;
        kosztUpgrade = kosztupgradeT;
        cenaSprzedazy = cenaSprzedazyT;
        czyWTrakcieUpgrade = true;
        ziz = zizT;
        pozycjaPanelu = pozycjaPaneluT;
        // This order matters. The redraw copies kup and poziomDzialka into bu, and UstawDefault
        // turns tKasa white, before PokazInfoOAktualnymPoziomie reads them.
        ZbadajCoMozeBycWyswietlone();
        bu.UstawDefault();
        bu.PokazInfoOAktualnymPoziomie();
        bs.UstawDefault();
    }
}
