/*
 * Two-tap sell button. The first tap turns the price green and arms confirmation. The second tap
 * refunds koszt through img, tells ziz a sale happened and resets the button. Every tap first
 * resets the paired upgrade button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSprzedaj : MonoBehaviour {

	
	[HideInInspector]
	public ZnajdzIZniszcz ziz;
	[HideInInspector]
	public IleMamGolda img;
	[HideInInspector]
	public int koszt;

    public GameObject zatwierdz;
    public GameObject ikonka;
    public Image iKasa;
    public Text tKasa;
    private bool potwierdzam;
    public ButtonUpgrade bu;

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

    public void Sprzedaj(){
        bu.UstawDefault();
        if (!potwierdzam){
            UstawPotwierdz();
            return;
        }
        // koszt is hidden from the Inspector, so it must be set before the confirming tap.
        img.DajMiGold(koszt, true);
        ziz.Sprzedano();
        img.DezaktywujButtony();
        UstawDefault();
    }
}
