/*
 * Manages one enemy vehicle's energy, movement and death. Except for training vehicles, Start
 * enables the NavMeshAgent, sends it to the parent RobWave's end point and lowers its energy by
 * the scene's saved reduction. A predator wears its special material until Wylaczpredatora
 * restores the original. OdejmijEnergie lowers energy, shrinks the red bar czerwony and destroys
 * the vehicle at 0 or below; for a cwiczebny vehicle it also logs damage statistics after 120
 * seconds of fire. ZniszczMnie runs once, reports the last vehicle to UruchomWave, and pays gold
 * and spawns the explosion when asked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class ZarzadzanieWrogiem : MonoBehaviour
{

    public float speed = 10.0f;
    public float energia = 1.0f;
    public TypPojazdu typPojazdu;
    private int j;
    public GameObject eksplozja;
    public GameObject czerwony;
    public int ileKasyZaZniszczenie;
    private float maxEnergia;
    private IleMamGolda ileMamGolda;
    /// <summary>
    /// Set by JestemOstatni; on death this vehicle tells UruchomWave that one RobWave of the wave
    /// is done.
    /// </summary>
    private bool jestemOstatni;
    NavMeshAgent agent;
    private RobWave rw;
    private float energiaCwiczebna;



    [Header("tylko dla predatora")]
    public Material materialPredator;
    public Material materialOryginal;
    public GameObject rodzicMaterial;
    private Renderer[] tuZmieniamyMaterial;
    /// <summary>
    /// 0 means not hit yet, a positive value is the time of the first hit, and -5 marks the report
    /// as logged, so later hits skip the statistics.
    /// </summary>
    private float pierwszeUderzenie = 0;
    private int liczbaStrzalow = 0;
    private bool czyBylaEksplozja = false;

    private void Awake()
    {
        if (typPojazdu != TypPojazdu.cwiczebny)
        {
            agent = gameObject.GetComponent<NavMeshAgent>();
            agent.enabled = false;
        }
    }

    void Start()
    {
        if (typPojazdu != TypPojazdu.cwiczebny)
        {
        agent.enabled = true;

        agent.speed = speed;

            rw = GetComponentInParent<RobWave>();
            float d;
            if (rw != null)
            {
                ileMamGolda = rw.img;
                d = rw.ug.oIleObnizycEnergie;
                agent.SetDestination(rw.GdzieKoniec());
            }
            else
            {
                Debug.Log("nie znaleziono ROB WAVE");
                ileMamGolda = FindObjectOfType<IleMamGolda>();
                d = 0f;
            }            
           
                // A reduction of d percent lowers the energy and the bar's maximum alike; e.g.
                // energy 100 with d = 10 gives 90 of 90.
                maxEnergia = energia - (energia * (d/100));
                energia = maxEnergia;
            
            czerwony.transform.localScale = new Vector3(1.0f, 0.2f, 3);
            // The bar stays hidden until the first hit.
            czerwony.SetActive(false);
        }

        switch (typPojazdu)
        {
            case TypPojazdu.cwiczebny:
                energiaCwiczebna = energia;
                maxEnergia = energia;
                break;            
            case TypPojazdu.predator:
                tuZmieniamyMaterial = rodzicMaterial.GetComponentsInChildren<Renderer>();
                Renderer rendererPojazdu = GetComponent<Renderer>();
                if (rendererPojazdu != null)
                {
                    rendererPojazdu.material = materialPredator;
                }
                foreach (Renderer rz in tuZmieniamyMaterial)
                {
                    rz.material = materialPredator;
                }

            break;    
        }

    }

    public void JestemOstatni()
    {
        jestemOstatni = true;

    }

    public void Wylaczpredatora()
    {
        if (typPojazdu != TypPojazdu.predator) return;
        typPojazdu = TypPojazdu.zwykly;
        Renderer rendererPojazdu = GetComponent<Renderer>();
        if (rendererPojazdu != null)
        {
            rendererPojazdu.material = materialOryginal;
        }
        foreach (Renderer rz in tuZmieniamyMaterial)
        {
            rz.material = materialOryginal;
        }
    }

    public void OdejmijEnergie(float ile)
    {
        energia -= ile;
        switch (typPojazdu)
        {
            case TypPojazdu.cwiczebny:
                if (pierwszeUderzenie < 0) return;
                liczbaStrzalow++;
                    if(pierwszeUderzenie == 0)
                {
                    pierwszeUderzenie = Time.time;
                }
                // Example: with 1000 energy at the first hit, 350 left after 130 s and 260 hits,
                // it logs 5 energy per second, 2 shots per second and 2.5 per shot.
                if (Time.time > pierwszeUderzenie + 120)
                {
                    float czasOstrzalu = Time.time - pierwszeUderzenie;
                    Debug.Log("tyle zabiera energii na sekunde " + ((energiaCwiczebna - energia) / czasOstrzalu));
                    Debug.Log("tyle oddaje strzalow na sekunde " + (liczbaStrzalow / czasOstrzalu));
                    Debug.Log("srednia sila strzalu " + ((energiaCwiczebna - energia) / liczbaStrzalow));
                    pierwszeUderzenie = -5;
                }               
            break;
        }

        czerwony.SetActive(true);
        if(energia <= 0)
        {
            czerwony.SetActive(false);
            ZniszczMnie(true);
        }
        else
        {
            // The bar's X scale is the remaining fraction: 45 of 90 gives 0.5.
            float czerwonyX = energia / maxEnergia;
            czerwony.transform.localScale = new Vector3(czerwonyX, 0.2f, 2);
        }
    }


    public void ZniszczMnie(bool czyDacKase)
    {
        // Destroy takes effect only at the end of the frame. Without this guard, a second lethal
        // hit in the same frame would pay gold and report the wave twice.
        if (czyBylaEksplozja) return;
        czyBylaEksplozja = true;

        if (jestemOstatni)
            rw.uw.PuszczamyWave(1);

        if (czyDacKase && ileMamGolda != null)
        {
            ileMamGolda.DajMiGold(ileKasyZaZniszczenie, false);
            if (eksplozja != null)
            {
                // The explosion appears one unit below the health bar.
                Instantiate(eksplozja, new Vector3(czerwony.transform.position.x, czerwony.transform.position.y - 1, czerwony.transform.position.z), Quaternion.identity);
            }
            else
            {
                Debug.LogError("pojazd " + gameObject.name + " nie ma eksplozji");
            }
        }
        Destroy(gameObject);

        
    }
}
