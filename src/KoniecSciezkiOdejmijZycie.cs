/*
 * A trigger at the end of the enemy path. Each entering object with ZarzadzanieWrogiem is
 * destroyed through ZniszczMnie(false) and costs one life. At zero lives, failure is shown;
 * otherwise one vehicle is counted off. psp is set from elsewhere, and SetZycieGracza must run
 * before the first enemy arrives, or tx is still null.
 */
using UnityEngine;
using UnityEngine.UI;

public class KoniecSciezkiOdejmijZycie : MonoBehaviour
{
    Text tx;
    [HideInInspector]
    public PokazSukcesPorazka psp;
    [HideInInspector]
    public int zycieGracza=666;
    public void SetZycieGracza(int zycie, Text txZycie)
    {
        tx = txZycie;
        this.zycieGracza = zycie;
        tx.text = zycieGracza + "";

    }

    void OnTriggerEnter(Collider c)
    {
        ZarzadzanieWrogiem zw = c.GetComponent<ZarzadzanieWrogiem>();
        if (zw != null)
        {
            zw.ZniszczMnie(false);
            // At 0 lives, enemies are still destroyed but nothing else happens, so failure is
            // shown only once. With 1 life, the count drops to 0 and PokazSukces(false) runs.
            if (zycieGracza > 0)
            {
                zycieGracza--;
                psp.utrataZycia.Play();
                tx.text = zycieGracza + "";
                if (zycieGracza <= 0)
                    psp.PokazSukces(false);
                else
                    psp.OdejmijPojazd();
            }
        }
        else
            Debug.Log("nie znaleziono zarzadzania wrogiem");
    }

}
