/*
 * While ziz reports a lock, this turret raycasts forward for promien on mask. It moves target to
 * the hit point, damages the hit ZarzadzanieWrogiem and plays its sound. On a hit the
 * LighteningScript children switch to an active look (16 fps, 6 points, scale 1). When no target
 * is locked they switch to an idle look (8 fps, 2 points, scale 1.5), and target goes back to its
 * starting local position. zmiana records which look is set, so each switch runs only once.
 */
using UnityEngine;

/// <summary>
/// While locked on, one frame's damage (GetSilaStrzalu times frame time) is dealt at most once per
/// 0.1 s; at 60 fps that is about a sixth of GetSilaStrzalu a second, the average TabelaParametrow
/// gives the tesla (80 gives 13.3).
/// </summary>
public class StrzalTesla : MonoBehaviour
{
    private LighteningScript[] ls;
    private AudioSource aS;
    public ZnajdzIZniszcz ziz;
    public GameObject target;
    public LayerMask mask = -1;
    private Vector3 startTarget = Vector3.zero;

    /// <summary>
    /// False after the active look is applied and true after the idle look; it starts false, so the
    /// first unlocked frame applies the idle look.
    /// </summary>
    private bool zmiana;
    private float minimalnyCzasWylaczeniaTesli = 0.1f;
    private float minimalnyCzasWylaczeniaTesliTmp = 0.0f;
    private float promien;

    void Start ()
    {
        aS = GetComponent<AudioSource>();



        ls = GetComponentsInChildren<LighteningScript>();
        startTarget = target.transform.localPosition;
        promien = ziz.GetPobierzPromienRazenia();
	}
	
	void Update ()
    {
        if (ls != null)
        {
            if (ziz.CzyCelNamierzony())
            {
                // The 0.1 s timer advances only on a hit, so a miss lets the ray be cast again
                // next frame.
                if (Time.time > minimalnyCzasWylaczeniaTesliTmp)
                {
                    Vector3 kierunek = transform.TransformDirection(Vector3.forward) * promien;

                    Debug.DrawRay(gameObject.transform.position, kierunek, Color.green);

                    RaycastHit hit = new RaycastHit();
                    Ray ray = new Ray(gameObject.transform.position, kierunek);

                    if (Physics.Raycast(ray, out hit, promien, mask.value))
                    {
                        if (zmiana)
                        {

                            foreach (LighteningScript lst in ls)
                            {
                                lst.SetFramesPerSecond(16);
                                lst.SetLineScale(1);
                                lst.SetPoints(6);
                            }
                            zmiana = false;
                        }
                        minimalnyCzasWylaczeniaTesliTmp = Time.time + minimalnyCzasWylaczeniaTesli;
                        target.transform.position = hit.point;

                        ZarzadzanieWrogiem hitZarz = hit.collider.GetComponent<ZarzadzanieWrogiem>();
                        if (hitZarz != null)
                        {
                            float silaStrzalu = ziz.GetSilaStrzalu();
                            if (hitZarz.typPojazdu == TypPojazdu.zPolemSilowym)
                            {
                                // With strength 80, a force-field vehicle gets 80 / 3 ≈ 26.7
                                // before the frame-time factor.
                                silaStrzalu /= 3;
                            }
                            // Unscaled delta time keeps damage per second of game time the same
                            // when the time scale changes.
                            hitZarz.OdejmijEnergie( silaStrzalu * Time.unscaledDeltaTime);
                        }
                        else
                        {
                            Debug.Log("nie moze odebrac energii");
                        }
                        aS.Play();
                    }
                }
            }
            else
            {
                // After the lock is lost, the idle look waits until 0.1 s past the last hit.
                if (!zmiana && Time.time > minimalnyCzasWylaczeniaTesliTmp)
                {

                    foreach (LighteningScript lst in ls)
                    {
                        lst.SetFramesPerSecond(8);
                        lst.SetLineScale(1.5f);
                        lst.SetPoints(2);
                    }

                    target.transform.localPosition = startTarget;
                    zmiana = true;
                }
            }
        }
        else
        {
            ls = GetComponentsInChildren<LighteningScript>();
        }
    }
}
