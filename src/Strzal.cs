/*
 * Fires one shot each time zaczep comes more than 0.1 units closer to this object than it was at
 * Start, and re-arms once that gap is back within 0.1. A shot raycasts forward for promien + 3 on
 * mask. For dzialko it spawns a hole at the hit point and a flash at the turret; for laser it
 * stretches the LineRenderer to the hit point. Damage from ziz.GetSilaStrzalu, reduced against
 * force-field vehicles, goes to the hit ZarzadzanieWrogiem, and the spawned holes and flashes pile
 * up in doZniszczenia until a later shot destroys them together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Strzal : MonoBehaviour
{
    private AudioSource aS;

    public ZnajdzIZniszcz ziz;
    public GameObject blysk;
    public GameObject dziura;
    public LayerMask mask = -1;
    public Transform zaczep;
    /// <summary>
    /// Resting distance taken in Start; if neither dzialko nor laser is set it stays 0, so the
    /// difference in Update is never above 0.1 and the turret never fires.
    /// </summary>
    private float odleglosc;
    private bool padlStrzal;

    [Header("Typ turreta")]
    public bool dzialko;

   

    public bool laser;
    private LineRenderer lr;


    private List<GameObject> doZniszczenia = new List<GameObject>();

    private float coIleSekNiszczyc = 2f;
    private float promien;
    private float czasNiszczenia;

    private void Start()
    {
        aS = GetComponent<AudioSource>();


        if (dzialko || laser)
        {
            odleglosc = Vector3.Distance(zaczep.position, transform.position);
        }

        if (laser)
        {
            lr = GetComponent<LineRenderer>();
        }

        promien = ziz.GetPobierzPromienRazenia();


    }

    private void Update()
    {
        float odlegloscTeraz = Vector3.Distance(zaczep.position, transform.position);
        if (odleglosc - odlegloscTeraz > 0.1f)
        {
            if (!padlStrzal)
            {
                Vector3 kierunek = transform.TransformDirection(Vector3.forward) * (promien + 3);

                Debug.DrawRay(gameObject.transform.position, kierunek, Color.green);

                RaycastHit hit = new RaycastHit();
                Ray ray = new Ray(gameObject.transform.position, kierunek);

                // A miss leaves padlStrzal false, so the ray is cast again every frame while
                // zaczep stays pulled in.
                if (Physics.Raycast(ray, out hit, promien + 3, mask.value))
                {
                    if (dzialko)
                    {
                        // Cleanup runs only on a shot and at most every coIleSekNiszczyc seconds:
                        // with shots at 0.5, 1.5 and 3 s, the first clears the empty list, the
                        // second keeps its objects, and the third destroys the four objects of the
                        // first two before adding its own.
                        if (Time.time > czasNiszczenia)
                        {
                            foreach (GameObject go in doZniszczenia)
                            {
                                Destroy(go);
                            }

                            doZniszczenia.Clear();

                            czasNiszczenia = Time.time + coIleSekNiszczyc;
                        }

                        Quaternion dziuraRotacja = Quaternion.FromToRotation(Vector3.forward, hit.normal);
                        GameObject noweZniszczenie = Instantiate(dziura, hit.point, dziuraRotacja);
                        doZniszczenia.Add(noweZniszczenie);
                        Quaternion blyskRotacja = gameObject.transform.rotation;
                        GameObject nowyBlysk = Instantiate(blysk, gameObject.transform.position, blyskRotacja);

                        doZniszczenia.Add(nowyBlysk);
                    }

                    if (laser)
                    {
                        if (lr != null)
                        {
                            lr.SetPosition(0, transform.position);
                            lr.SetPosition(1, hit.point);
                        }
                        else
                        {
                            // When the LineRenderer was not found earlier it is fetched here, and
                            // no beam is drawn for this shot.
                            lr = GetComponent<LineRenderer>();
                        }
                    }
                    ZarzadzanieWrogiem hitZarz = hit.collider.GetComponent<ZarzadzanieWrogiem>();
                    if (hitZarz != null)
                    {
                        float silaStrzalu = ziz.GetSilaStrzalu();
                        if (laser)
                        {
                            if (hitZarz.typPojazdu == TypPojazdu.zPolemSilowym)
                            {
                                // With GetSilaStrzalu 7, the laser deals 7 / 1.4 = 5 to a
                                // zPolemSilowym vehicle.
                                silaStrzalu /= 1.4f;
                            }

                            if (hitZarz.typPojazdu == TypPojazdu.predator)
                            { 
                                // A laser hit also ends the predator state; damage to predators is
                                // not reduced.
                                hitZarz.Wylaczpredatora();
                            }
                        }
                        else
                        if (dzialko)
                        {
                            if (hitZarz.typPojazdu == TypPojazdu.zPolemSilowym)
                            {
                                // The cannon is cut harder: 7 / 5 = 1.4.
                                silaStrzalu /= 5f;
                            }
                        }
                  
                        hitZarz.OdejmijEnergie(silaStrzalu );
                    }
                    else
                    {
                        Debug.Log("nie moze odebrac energii");
                    }
                    aS.Play();
                    padlStrzal = true;
                }
            }
        }
        else
        {
            if (laser)
            {
                if (lr != null)
                {
                    // Putting both ends at the origin collapses the beam between shots.
                    lr.SetPosition(1, Vector3.zero);//transformujemy pozycję lasera
                    lr.SetPosition(0, Vector3.zero);
                }
                else
                {
                    lr = GetComponent<LineRenderer>();
                }
            }
            padlStrzal = false;
        }
    }
}
