/*
 * Two-tap purchase button for one turret type. With enough gold, the first tap turns the price
 * green and arms confirmation, and the second tap buys the turret. Without enough gold, a tap only
 * shows the stats panel, tinted with the price's current color. Before the panel is shown, every
 * button in bkmUstawDefault is reset, so listing the sibling buttons there keeps only one pending
 * confirmation visible. ziz and img are hidden from the Inspector and must be assigned before any
 * tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonKupMnie : MonoBehaviour {

    public TypDzialka kup;
	[HideInInspector]
	public ZnajdzIZniszcz ziz;
	public TabelaParametrow tp;
	[HideInInspector]
	public IleMamGolda img;

    public GameObject infoOBroni;
    public Image infoImage;
    public Text infoNazwaDzialka;
    public Text infoPower;
    public Text infoFireRate;
    public Transform tRodzica;

    public GameObject zatwierdz;
    public GameObject ikonka;
    public Image iKasa;
    public Text tKasa;
    private bool potwierdzam;

    public ButtonKupMnie[] bkmUstawDefault;

    void Awake(){
        potwierdzam = false;
    }

    public void UstawDefault(){
        ikonka.SetActive(true);
        zatwierdz.SetActive(false);
        iKasa.color = Color.white;
        tKasa.color = Color.white;
        potwierdzam = false;
    }

    public void UstawPotwierdz(){
        ikonka.SetActive(false);
        zatwierdz.SetActive(true);
        iKasa.color = Color.green;
        tKasa.color = Color.green;
        potwierdzam = true;
    }

    /// <summary>
    /// Places the panel a third of the screen width from the parent, toward the screen centre, and
    /// 20 units higher. For example, a parent at x=900 on a 1080-wide screen gives sign 1 and an
    /// offset of 1080/3=360, so x=540.
    /// </summary>
    Vector2 PozycjaInfoOBroni(){
        Vector2 pozycja = Vector2.zero;
        int sign =  tRodzica.position.x > Screen.width/2? 1:-1;
        pozycja.x = tRodzica.position.x - Screen.width/3*sign;
        pozycja.y = tRodzica.position.y + 20;
        return pozycja;
    }

    public void PokazInfoOBroni(bool czyDoscKasy){
        if (czyDoscKasy){
            // On the confirming tap, the turret is bought, the button is reset and the method
            // returns without showing the panel.
            if (potwierdzam){
                KupilesSobie();
                UstawDefault();
                img.DezaktywujButtony();
                return;
            }
            else{
                UstawPotwierdz();
            }
        }
        foreach (ButtonKupMnie bk in bkmUstawDefault){
                bk.UstawDefault();
        }




        infoOBroni.SetActive(true);
        infoOBroni.transform.position = PozycjaInfoOBroni();
        
        // The panel copies the price color: green while confirmation is armed, otherwise whatever
        // tKasa currently holds, which is white after a reset.
        Color kolor = tKasa.color;

        infoImage.color = kolor;
        infoNazwaDzialka.color = kolor;
        infoPower.color = kolor;
        infoFireRate.color = kolor;
        switch(kup){
            case TypDzialka.dzialko:
                infoNazwaDzialka.text = "Cannon";
                infoPower.text = "Power: " + tp.SilaOgniaTurreta(kup,0).ToString("n1");
                break;
            case TypDzialka.laser:
                infoNazwaDzialka.text = "Laser";
                infoPower.text = "Power: " + tp.SilaOgniaTurreta(kup,0).ToString("n1");
                break;
            case TypDzialka.tesla:
                infoNazwaDzialka.text = "Tesla";
                // Tesla shows average power instead of per-turret power. Every type is shown at
                // level 0.
                infoPower.text = "Power: " + tp.SredniaSilaOgnia(kup,0).ToString("n1");
                break;
            case TypDzialka.rakieta:
                infoNazwaDzialka.text = "Missile launcher";
                infoPower.text = "Power: " + tp.SilaOgniaTurreta(kup,0).ToString("n1");
                break;
        }
        infoFireRate.text = "Fire rate: " + tp.Szybkostrzelnosc(kup,0).ToString("n1");
    }

    public void KupilesSobie()
    {
        // Gold is removed before the turret is created. The price comes from tp for this turret
        // type.
        img.ZabierzGold(tp.IleKosztujeZakup(kup));
        ziz.KupNowegoTurreta(kup);
		img.DezaktywujButtony(); //jesli pusto wewnatrz to wszystkie deaktywuj
        infoOBroni.SetActive(false);
    }
}
