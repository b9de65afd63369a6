/*
 * Holds one rocket, created at zaczep as a child of this turret, and fires it when ziz reports a
 * locked target and a forward raycast of length promien hits something on mask. Firing moves the
 * rocket four levels up the hierarchy, passes it the hit collider and ziz.GetSilaStrzalu through
 * NadajCel, and sets a reload time 2.5 to 5 seconds later. Until then czyWystrzelonoRakiete blocks
 * firing, and Update spawns the next rocket once that time passes.
 */
using UnityEngine;

public class StrzalRakieta : MonoBehaviour
{
    private float promien;
    public ZnajdzIZniszcz ziz;
    public GameObject prefabRakiety;
    public Transform zaczep;
    private LotRakiety lRakiety;
    private bool czyWystrzelonoRakiete;
    public LayerMask mask = -1;



    private GameObject rakieta;



    private float czekajNaZaladowanieRakiety;
    private bool czyZaladowana;
    private float czasZaladowaniaRakietyMax = 5;
    private float czasZaladowaniaRakietyMin = 2.5f;

    // Use this for initialization
    void Start ()
    {


        promien = ziz.GetPobierzPromienRazenia();

        ZaladujRakiete();
    }


    private void ZaladujRakiete()
    {
         rakieta = Instantiate(prefabRakiety, zaczep.position, zaczep.rotation);
        rakieta.transform.parent = transform;
        lRakiety = rakieta.GetComponent<LotRakiety>();

        czyWystrzelonoRakiete = false;
        czyZaladowana = true;
    }

    // Update is called once per frame
    void Update ()
    {
        //jezeli nie jest zaladowana
        if (!czyZaladowana && Time.time > czekajNaZaladowanieRakiety)
        {
            // Reloading is checked first, so nothing fires in the frame a new rocket appears.
            ZaladujRakiete();
        }
        else
        if (ziz.CzyCelNamierzony() && lRakiety != null && czyWystrzelonoRakiete == false)
        {
            Vector3 kierunek = transform.TransformDirection(Vector3.forward) * promien;
            RaycastHit hit = new RaycastHit();
            Ray ray = new Ray(gameObject.transform.position, kierunek);
    



            // On a miss the rocket stays loaded and the check repeats next frame.
            if (Physics.Raycast(ray, out hit, promien, mask.value))
            {
  
            
                // Reparenting means the rocket no longer inherits this turret's movement.
                rakieta.transform.parent = transform.parent.parent.parent.parent;
                czyWystrzelonoRakiete = true;
                czyZaladowana = false;
  
                if (hit.collider != null)
                {
                    lRakiety.NadajCel(hit.collider, ziz.GetSilaStrzalu());
                }
                else
                {
                    Debug.Log("nie moze odebrac energii");
                }
                // This holds an absolute time: a rocket fired at Time.time 10 reloads somewhere
                // between 12.5 and 15.
                czekajNaZaladowanieRakiety = Random.Range(czasZaladowaniaRakietyMin, czasZaladowaniaRakietyMax) + Time.time;
            }
            
        }
    }
}
