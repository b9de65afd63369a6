/*
 * Holds the per-scene settings and shared UI references that UruchomWave, RobWave and the enemies
 * read. Awake picks the allowed turret types from the saved scene number. Start links
 * PokazSukcesPorazka, loads a saved reduction of enemy energy and may request a full-screen ad.
 * ZapiszEnergie adjusts that reduction after a result. WlaczPokazywanie and LateUpdate keep the
 * wave-start arrows pointing at their tStart targets until a deadline passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UstawieniaGry : MonoBehaviour {

    public bool czyScenaTestowa = false;
    public bool czyOstatniaMisja = false;
    [Header("Jakie turrety sa dostepne na tej scenie")]
    [HideInInspector]
    public bool pozwolDzialko = false;
    [HideInInspector]
    public bool pozwolRakiety = false;
    [HideInInspector]
    public bool pozwolTesla = false;
    [HideInInspector]
    public bool pozwolLaser = false;
    [HideInInspector]
    public int ileGoldaNaStart = 150;
    [HideInInspector]
    public int ileZyciaNaStart = 20;

    [HideInInspector]
    public float oIleObnizycEnergie = 0;
    private const float maxProcentObnizeniaEnergii = 30;


    public IleMamGolda img;
    public PokazSukcesPorazka psp;
    public Text textWave;
    public GameObject imageAlertZgas;
    public Text textZycie;
    public Text nextWave;

    [HideInInspector]
    public UruchomWave uw;

    private Reklama reklama;

  public GameObject[] strzalka;
   public Transform[] strzalkaCzaszka;
   private int scenaNr;
    [HideInInspector]
    public Transform[] tStart;
    private Image[] im;
    [HideInInspector]
    public bool wlaczPokazywanie;
    private bool jedenRaz;

    private const float czasWyswietlania = 6;
    private float czasStartuWyswietlania;

    private string pierwszeUruchomienie = "pu";
   
    private void Awake()
    {
        // Sized to match strzalka, so arrow i, its Image and its target share an index.
        tStart = new Transform[strzalka.Length];
        im = new Image[strzalka.Length];

        oIleObnizycEnergie = 0;

        // PlayerPrefs returns 0 for a missing key, so an unset scene counts as scene 0.
        scenaNr = PlayerPrefs.GetInt("scenaNr");


        ileZyciaNaStart = 20;
        pozwolDzialko = true;
        pozwolRakiety = true;
        pozwolTesla = false;
        pozwolLaser = false;
        // Scene 0 keeps only dzialko and rakiety, scene 1 adds tesla, and scene 2 or above adds
        // laser.
        if(scenaNr == 0)
        {
            pozwolTesla = false;
            pozwolLaser = false;
        }

        if (scenaNr == 1)
        {
            pozwolTesla = true;
            pozwolLaser = false;
        }

        if (scenaNr > 1)
        {
            pozwolTesla = true;
            pozwolLaser = true;
        }
    }

	void Start ()
    {
        psp.niePokazujNigdyNextLevel = czyOstatniaMisja;
        psp.ug = this;
        for (int i = 0; i < strzalka.Length; i++)
        {
            im[i] = strzalka[i].GetComponent<Image>();
        }


        float zapisaneObnizenie = PlayerPrefs.GetFloat("energia" + scenaNr);
        // A stored 60, written after a success, exceeds the 30 limit and is ignored, so there is
        // no reduction.
        if (zapisaneObnizenie <= maxProcentObnizeniaEnergii)
        {
            oIleObnizycEnergie = zapisaneObnizenie;
            Debug.Log("obnizona energia wroga o: " + oIleObnizycEnergie + "%");
        }

        if (reklama == null)
        {
            reklama = FindObjectOfType<Reklama>();
        }

        // The key reads 0 on the very first run, so no ad is requested then; after that it holds
        // 20000, so each later scene start requests one if a Reklama exists.
        if (PlayerPrefs.GetInt(pierwszeUruchomienie) > 100 && reklama != null)
        {
            reklama.NastepnyFullScreen();

        }
        PlayerPrefs.SetInt(pierwszeUruchomienie, 20000);
    }

    public void ZgasStrzalki()
    {
        foreach (GameObject go in strzalka)
        {
            go.SetActive(false);
        }
  
        wlaczPokazywanie = false;
    }

    public void PuszczamyWave()
    {
        if (jedenRaz) return;

        jedenRaz = true;
        uw.PuszczamyWave(0);
    }

    /// <summary>
    /// A failure raises the saved reduction by 5 up to 30 (0, 5, 10, and so on to 30). A success
    /// writes 60, and because 60 is not below 30, later failures no longer raise it.
    /// </summary>
    public void ZapiszEnergie(bool sukces)
    {
        if (sukces)
        {
            PlayerPrefs.SetFloat("energia" + scenaNr, 60);
        }
        else
        {            
            float zapisaneObnizenie = PlayerPrefs.GetFloat("energia" + scenaNr);            
            if (zapisaneObnizenie < maxProcentObnizeniaEnergii)
            {
                PlayerPrefs.SetFloat("energia" + scenaNr, zapisaneObnizenie + 5);
            }            
        }
    }

    public void WlaczPokazywanie(bool czyOdliczacCzas)
    {
        wlaczPokazywanie = true;
        if (czyOdliczacCzas)
        {
            czasStartuWyswietlania = Time.time + czasWyswietlania;
        }
        else//czyli wszystkie czasy zostawiamy takie jak są
        {
            // With no countdown, the deadline is set 90000000 seconds ahead.
            czasStartuWyswietlania = Time.time + 90000000;
        }
    }

	public void LateUpdate ()
    {    
        if (wlaczPokazywanie)
        {
            for (int i = 0; i < strzalka.Length; i++)
            {
                // A target at the world origin counts as unset, and its arrow is not moved.
                if (tStart[i] != null && tStart[i].position != Vector3.zero)
                {
                    Vector2 pos = Camera.main.WorldToScreenPoint(tStart[i].position);

                    Vector3 relative = Camera.main.transform.InverseTransformDirection(tStart[i].position - Camera.main.transform.position);
                    relative.x /= Screen.width;
                    relative.y /= Screen.height;

                    Vector2 r = new Vector2();

                    float max_x = Mathf.Abs(relative.x);
                    float max_y = Mathf.Abs(relative.y);

                    // fix scales the camera-space direction so that its larger component becomes
                    // ±1, which puts r on the edge of the unit square. A target straight to the
                    // right gives r = (1, 0.5) and Atan2(0.5, 0) = 90°, so tRot is -90 and the
                    // arrow's Z angle is 0.
                    float fix = max_x > max_y ? 1f / max_x : 1f / max_y;

                    // Position of target in normalized (0.0 to 1.0) screen space and fix aspect ratio
                    // to match behaviour of InverseTransformPoint.z

                    r.x = (relative.x * fix + 1f) * 0.5f;
                    r.y = (relative.y * fix + 1f) * 0.5f;
                  
                   float tRot = -Mathf.Atan2(r.x - 0.5f, r.y - 0.5f) * 180f/ Mathf.PI;
                    strzalka[i].transform.eulerAngles = new Vector3(0, 0, tRot + 90);

                    pos.x = Mathf.Clamp(pos.x, 0, Screen.width);
                    // The bottom 90 pixels are kept clear of arrows.
                    pos.y = Mathf.Clamp(pos.y, 90, Screen.height);
                    strzalka[i].transform.position = pos;
                    // Resets the skull's world rotation so it stays upright while the arrow turns.
                    strzalkaCzaszka[i].eulerAngles = Vector3.zero;
                }
            }
            
            if (czasStartuWyswietlania < Time.time)
            {
                ZgasStrzalki();
            }
        }
    }
}
