/*
 * Drives one turret slot in a Unity scene. A click hands img either the purchase choice or the
 * upgrade and sale prices. Update runs a state machine over StatusTurreta that animates a silo,
 * raises and lowers the barrel, swaps level models and aims. Enemies enter and leave through
 * DodajPrzeciwnika and UsunPrzeciwnika, which fill two target lists. While in Ostrzal, Update yaws
 * tymObracamyLewoPrawo toward the nearest enemy and raycasts to decide whether to play the shot
 * animation. KupNowegoTurreta must run before any upgrade, since it fills turret and sets the
 * level that price, power and model code index with; buying, upgrading and selling only change st
 * and timers, and the visible work happens over later frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The four turret models; KupNowegoTurreta maps each one to its own array of level prefabs.
/// </summary>
public enum TypDzialka {
    dzialko, laser, tesla, rakieta
};
/// <summary>
/// Only predator is checked, by DodajPrzeciwnika, which puts it in a lower-priority list for
/// non-laser turrets.
/// </summary>
public enum TypPojazdu {
    zwykly, zPolemSilowym, predator, cwiczebny
};
public class ZnajdzIZniszcz : MonoBehaviour, IPointerClickHandler {
    public Transform tymObracamyLewoPrawo;
    public Transform tymObracamyGoraDol;
    /// <summary>
    /// Used both as the aiming ray length and, through GetPobierzPromienRazenia, as the reported
    /// range.
    /// </summary>
    private float promienRazenia = 15;
    /// <summary>
    /// Serves as the radians-per-second limit for yaw in Ostrzal and as the per-second Slerp factor
    /// when stowing or raising the barrel.
    /// </summary>
    private float szybkoscObracaniaDzialka = 3;
    /// <summary>
    /// -1 sets every bit, so the aiming raycast tests all layers unless this is changed in the
    /// Inspector.
    /// </summary>
    public LayerMask mask = -1;
    /// <summary>
    /// Each of these four arrays needs at least four entries, one per level, because
    /// KupNowegoTurreta reads indices 0 to 3 from the chosen one.
    /// </summary>
    public GameObject[] turretDzialo;
    public GameObject[] turretWyrzutniaRakiet;
    public GameObject[] turretTesla;
    public GameObject[] turretLaser;
    /// <summary>
    /// Level models for the bought type, indexed by poziomTurreta; a length of 4 caps the level at
    /// 3.
    /// </summary>
    private GameObject[] turret = new GameObject[4];
    private TypDzialka modelTurreta;
    /// <summary>
    /// Holds 0 to 3 while a turret is installed; Start and a finished sale set it to 100 to mark an
    /// empty slot.
    /// </summary>
    private int poziomTurreta;
    /// <summary>
    /// In a normal life the states run Start, SilosAnimacjaOtwierania, SilosOtwarty, Ostrzal. An
    /// upgrade goes Ostrzal, SilosAnimacjaZamykania, Lufapodniesiona and back to
    /// SilosAnimacjaOtwierania, and a sale goes Sprzedano, SprzedanoLufaPodniesiona, Start.
    /// </summary>
    private enum StatusTurreta { Ostrzal, SilosAnimacjaZamykania, SilosAnimacjaOtwierania, SilosOtwarty, Lufapodniesiona, Start, Sprzedano, SprzedanoLufaPodniesiona };
    private StatusTurreta st;
    [HideInInspector]
    public IleMamGolda img;
    /// <summary>
    /// Timer for barrel moves: the 0.8 s raise in SilosOtwarty, and the 1 s and 2 s steps while
    /// lowering.
    /// </summary>
    private float czasPodnoszeniaIOpuszczaniaLufyStart;
    public Animation animOtwieranieSilosu;
    private const float szybkoscObrotuGoraDol = 100;
    /// <summary>
    /// Together with czasUpgradeDefault, this makes Lufapodniesiona wait until at least 1 s after
    /// UpgradujTurreta before swapping the model.
    /// </summary>
    private float kiedyZaczetoUpgrade;
    private float czasUpgradeDefault = 1f;
    /// <summary>
    /// The current target is kept until it is destroyed or wyjechalZaCollider is set, so a nearer
    /// enemy never takes over the aim.
    /// </summary>
    private Transform transformNamierzonyPrzeciwnik;
    private List<Transform> przeciwnicy = new List<Transform>();
    /// <summary>
    /// Predator enemies, picked only when przeciwnicy is empty.
    /// </summary>
    private List<Transform> przeciwnicyPredator = new List<Transform>();
    private bool celNamierzony;
    private TabelaParametrow tp;
    /// <summary>
    /// Animation of the current level model, fetched each time a level is activated and played on a
    /// raycast hit when idle.
    /// </summary>
    private Animation animStrzal;
    public ColliderNiszcz cn;
    /// <summary>
    /// Set by UsunPrzeciwnika so that Update drops the target on its next frame in Ostrzal.
    /// </summary>
    private bool wyjechalZaCollider;
    void Start () {
        img = FindObjectOfType<IleMamGolda>();
        // 100 marks that no turret is built yet; clicks in the Start state never read it.
        poziomTurreta = 100;
        kiedyZaczetoUpgrade = 0;
        st = StatusTurreta.Start;
        tp = GetComponent<TabelaParametrow>();
    }

    public void OnPointerClick (PointerEventData eventData) {
        // The Vector2 keeps only the screen x and y of the turret's position; it is passed on to
        // img.
        Vector2 pozycjaNaEkranie = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // Only Start and Ostrzal react to clicks; any silo or barrel animation state ignores them.
        if (st == StatusTurreta.Start) {
            img.AktywujButtonyKupowania(this, pozycjaNaEkranie);
        }
        if (st == StatusTurreta.Ostrzal) {
            // -1 stays as the upgrade price at level 3, where turret holds no higher model.
            int cenaUpgradeTurreta = -1;
            int cenaZakup = -1;
            if (poziomTurreta < 3) {
                cenaUpgradeTurreta = tp.IleKosztujeUpgrade(modelTurreta, poziomTurreta);//bo liczone od 0
            }

            // The sale value is half of everything paid: the purchase plus upgrades for levels 0
            // to poziomTurreta-1, then integer-halved. For example, a purchase of 100 with
            // upgrades of 50 and 70 at level 2 gives 220, so 110; a total of 221 also gives 110.
            cenaZakup = tp.IleKosztujeZakup(modelTurreta);
            for (int i = 0; i < poziomTurreta; i++) {
                cenaZakup += tp.IleKosztujeUpgrade(modelTurreta, i);
            }

            cenaZakup = cenaZakup / 2;
            img.AktywujButtonyUpgrade(this, pozycjaNaEkranie, cenaUpgradeTurreta, cenaZakup, poziomTurreta, modelTurreta);
        }
    }
    /// <summary>
    /// Only starts the upgrade sequence; the level changes in Update once the barrel is stowed, the
    /// reversed silo animation has finished and 1 s has passed since this call.
    /// </summary>
    public void UpgradujTurreta () {
        kiedyZaczetoUpgrade = Time.time;
        st = StatusTurreta.SilosAnimacjaZamykania;
        czasPodnoszeniaIOpuszczaniaLufyStart = Time.time;
    }
    /// <summary>
    /// Copies the four level models of mt into turret, then PierwszeUruchomienie activates level 0
    /// and starts the opening sequence.
    /// </summary>
    public void KupNowegoTurreta (TypDzialka mt) {
        modelTurreta = mt;

        for (int i = 0; i < turret.Length; i++) {
            switch (mt) {
                case TypDzialka.dzialko:
                    turret[i] = turretDzialo[i];
                    break;
                case TypDzialka.rakieta:
                    turret[i] = turretWyrzutniaRakiet[i];
                    break;
                case TypDzialka.tesla:
                    turret[i] = turretTesla[i];
                    break;
                case TypDzialka.laser:
                    turret[i] = turretLaser[i];
                    break;
            }
        }
        PierwszeUruchomienie();
    }
    /// <summary>
    /// Clears the target lists and the lock at once and calls cn.ColliderOnOff(false). The model is
    /// hidden and the slot reset to Start only after the lowering and the reversed silo animation
    /// finish in Update.
    /// </summary>
    public void Sprzedano () {
        przeciwnicy.Clear();
        przeciwnicyPredator.Clear();
        transformNamierzonyPrzeciwnik = null;
        cn.ColliderOnOff(false);
        st = StatusTurreta.Sprzedano;
        czasPodnoszeniaIOpuszczaniaLufyStart = Time.time;
    }
    /// <summary>
    /// Depends on the level, so it changes as soon as poziomTurreta is incremented during an
    /// upgrade.
    /// </summary>
    public float GetSilaStrzalu () {
        return tp.SilaOgniaTurreta(modelTurreta, poziomTurreta);
    }
    public float GetPobierzPromienRazenia () {
        return promienRazenia;
    }
    /// <summary>
    /// True only after an Ostrzal frame whose aiming ray hit something in mask; every path out of
    /// Ostrzal passes a state that sets it false.
    /// </summary>
    public bool CzyCelNamierzony () {
        return celNamierzony;
    }

    void Update () {
        if (st == StatusTurreta.Ostrzal) {
            if (transformNamierzonyPrzeciwnik == null || wyjechalZaCollider) {
                wyjechalZaCollider = false;
                // A target that left range is let go, even when no other enemy is in range.
                transformNamierzonyPrzeciwnik = null;
                // Destroyed enemies stay in the lists as Unity null references; pruning them first
                // keeps Distance from reading a destroyed Transform.
                przeciwnicy.RemoveAll(delegate (Transform item) {
                    return item == null;
                });
                przeciwnicyPredator.RemoveAll(delegate (Transform item) {
                    return item == null;
                });
                // The enemy nearest the yaw pivot wins. The strict > keeps the first of equal
                // distances, and anything 100000 or more away is never chosen. Predators are
                // considered only when the regular list is empty.
                if (przeciwnicy.Count > 0) {
                    float najblizszy = 100000;
                    foreach (Transform t in przeciwnicy) {
                        float dist = Vector3.Distance(tymObracamyLewoPrawo.position, t.position);
                        if (najblizszy > dist) {
                            najblizszy = dist;
                            transformNamierzonyPrzeciwnik = t;
                        }
                    }
                }
                else if (przeciwnicyPredator.Count > 0) {
                    float najblizszy = 100000;
                    foreach (Transform t in przeciwnicyPredator) {
                        float dist = Vector3.Distance(tymObracamyLewoPrawo.position, t.position);
                        if (najblizszy > dist) {
                            najblizszy = dist;
                            transformNamierzonyPrzeciwnik = t;
                        }
                    }
                }
            }

            if (transformNamierzonyPrzeciwnik != null) {

                // The target is flattened to the pivot's height so only the left-right pivot
                // turns, while pitch keeps its raised pose.
                Vector3 celNaWysokosciObrotu = new Vector3(transformNamierzonyPrzeciwnik.position.x, tymObracamyLewoPrawo.position.y,
                    transformNamierzonyPrzeciwnik.position.z);
                // maxRadiansDelta is deltaTime*3, so yaw turns at most 3 rad/s, about 0.05 rad per
                // frame at 60 fps. A magnitude change of 0 keeps forward a unit vector.
                Vector3 kierunek = Vector3.RotateTowards(
                    tymObracamyLewoPrawo.forward,
                    celNaWysokosciObrotu - tymObracamyLewoPrawo.position,
                    Time.deltaTime * szybkoscObracaniaDzialka,
                    0.0F);

                tymObracamyLewoPrawo.rotation = Quaternion.LookRotation(kierunek);

                // The ray runs from the yaw pivot along its current forward, not toward the
                // target, so it only hits once the turret has turned far enough.
                Vector3 kierunekStrzalu = tymObracamyLewoPrawo.TransformDirection(Vector3.forward) * promienRazenia;

                Debug.DrawRay(tymObracamyLewoPrawo.position, kierunekStrzalu, Color.blue);
                RaycastHit hitTest = new RaycastHit();
                Ray ray = new Ray(tymObracamyLewoPrawo.position, kierunekStrzalu);
                // The raycast length is promienRazenia; the scaled direction only matters for
                // DrawRay.
                if (Physics.Raycast(ray, out hitTest, promienRazenia, mask.value)) {
                    // The isPlaying check keeps the shot animation from restarting every frame
                    // while the ray stays on target.
                    if (animStrzal != null && animStrzal.isPlaying == false) {
                        animStrzal.Play();
                    }
                    celNamierzony = true;
                }
                else {
                    celNamierzony = false;
                }
            }
            else {
                celNamierzony = false;
            }

        }
        else if (st == StatusTurreta.SilosAnimacjaOtwierania) {
            celNamierzony = false;
            // Waits until any running animation ends, then rewinds each clip to time 0 at normal
            // speed so the silo animation plays forward once.
            if (animOtwieranieSilosu.isPlaying == false) {
                foreach (AnimationState state in animOtwieranieSilosu) {
                    state.time = 0;
                    state.speed = 1;
                    state.wrapMode = WrapMode.Once;
                }
                animOtwieranieSilosu.Play();
                st = StatusTurreta.SilosOtwarty;
            }
        }
        else if (st == StatusTurreta.SilosOtwarty && animOtwieranieSilosu.isPlaying == true) {
            // The barrel timer keeps restarting while the silo animation plays, so the 0.8 s raise
            // counts from the frame the animation ends.
            czasPodnoszeniaIOpuszczaniaLufyStart = Time.time;
        }
        else if (st == StatusTurreta.SilosOtwarty && animOtwieranieSilosu.isPlaying == false) {
            //kalibracja dziala na pionie
            Vector3 direction = new Vector3(tymObracamyGoraDol.position.x, tymObracamyGoraDol.position.y, tymObracamyGoraDol.position.z + 20);
            // Slerps the pitch pivot toward world +z with transform.up as up; after 0.8 s, LookAt
            // snaps it there exactly and Ostrzal begins.
            Vector3 lookRotation = Quaternion.LookRotation(direction - tymObracamyGoraDol.position, transform.up).eulerAngles;
            tymObracamyGoraDol.rotation = Quaternion.Slerp(tymObracamyGoraDol.rotation, Quaternion.Euler(lookRotation),
                    Time.deltaTime * szybkoscObracaniaDzialka);
            //kalibracja dziala na pionie
            //==============podnoszenie dziala
            if (Time.time > czasPodnoszeniaIOpuszczaniaLufyStart + .8f) {
                tymObracamyGoraDol.LookAt(new Vector3(tymObracamyGoraDol.position.x, tymObracamyGoraDol.position.y, tymObracamyGoraDol.position.z + 50));
                st = StatusTurreta.Ostrzal;
            }
            //==============podnoszenie dziala
        }
        else if (st == StatusTurreta.Sprzedano || st == StatusTurreta.SilosAnimacjaZamykania) {
            celNamierzony = false;
            //==============opuszczanie dziala
            if (Time.time < czasPodnoszeniaIOpuszczaniaLufyStart + 1f) {
                // Lowering runs on the timer set by UpgradujTurreta or Sprzedano. The first second
                // slerps yaw toward world +z; the second snaps yaw and slerps pitch toward
                // straight up; after 2 s pitch snaps straight up.
                Vector3 direction = new Vector3(tymObracamyLewoPrawo.position.x, tymObracamyLewoPrawo.position.y, tymObracamyLewoPrawo.position.z + 10);
                Vector3 lookRotation = Quaternion.LookRotation(direction - tymObracamyLewoPrawo.position, transform.up).eulerAngles;
                tymObracamyLewoPrawo.rotation = Quaternion.Slerp(tymObracamyLewoPrawo.rotation, Quaternion.Euler(lookRotation),
                    Time.deltaTime * szybkoscObracaniaDzialka);
            }
            else if (Time.time < czasPodnoszeniaIOpuszczaniaLufyStart + 2f) {
                tymObracamyLewoPrawo.LookAt(new Vector3(tymObracamyLewoPrawo.position.x, tymObracamyLewoPrawo.position.y, tymObracamyLewoPrawo.position.z + 50));
                Vector3 direction = new Vector3(tymObracamyGoraDol.position.x, tymObracamyGoraDol.position.y + 10, tymObracamyGoraDol.position.z);
                Vector3 lookRotation = Quaternion.LookRotation(direction - tymObracamyGoraDol.position, transform.up).eulerAngles;
                tymObracamyGoraDol.rotation = Quaternion.Slerp(tymObracamyGoraDol.rotation, Quaternion.Euler(lookRotation),
                    Time.deltaTime * szybkoscObracaniaDzialka);
            }
            else {
                tymObracamyGoraDol.LookAt(new Vector3(tymObracamyGoraDol.position.x, tymObracamyGoraDol.position.y + 50, tymObracamyGoraDol.position.z));

                // Playing the silo clips from their end at speed -1 runs the opening animation
                // backwards. The isPlaying guard starts it only once, and the state change stops
                // this block from repeating.
                if (animOtwieranieSilosu.isPlaying == false) {
                    foreach (AnimationState state in animOtwieranieSilosu) {
                        state.time = state.length;
                        state.speed = -1;
                        state.wrapMode = WrapMode.Once;
                    }
                    animOtwieranieSilosu.Play();
                    if (st == StatusTurreta.Sprzedano)
                        st = StatusTurreta.SprzedanoLufaPodniesiona;
                    else
                        st = StatusTurreta.Lufapodniesiona;
                }
            }
            //==============opuszczanie dziala
        }
        else if (st == StatusTurreta.SprzedanoLufaPodniesiona || st == StatusTurreta.Lufapodniesiona) {
            if (animOtwieranieSilosu.isPlaying == false) {
                // Both comparisons are strict, so a frame where the times are exactly equal does
                // nothing. The swap waits for the reversed animation and for 1 s after
                // kiedyZaczetoUpgrade.
                if (kiedyZaczetoUpgrade + czasUpgradeDefault > Time.time) {

                }
                else if (kiedyZaczetoUpgrade + czasUpgradeDefault < Time.time) {
                    // Sprzedano never sets kiedyZaczetoUpgrade, so after a sale this wait counts
                    // from the last upgrade start, or from 0 if there was none.
                    if (st == StatusTurreta.SprzedanoLufaPodniesiona) {
                        // Hides the current level model and restores the unbuilt values, so the
                        // next click goes through the Start branch of OnPointerClick.
                        if (turret[poziomTurreta] != null)
                            turret[poziomTurreta].SetActive(false);
                        poziomTurreta = 100;
                        kiedyZaczetoUpgrade = 0;
                        st = StatusTurreta.Start;
                    }
                    else {
                        // At level 3 no higher model exists, so the same model reopens unchanged.
                        // Otherwise the old level is hidden, the next one is shown and its
                        // Animation is cached.
                        if (poziomTurreta + 1 < turret.Length) {
                            if (turret[poziomTurreta] != null)
                                turret[poziomTurreta].SetActive(false);
                            poziomTurreta++;
                            if (turret[poziomTurreta] != null)
                                turret[poziomTurreta].SetActive(true);
                            animStrzal = turret[poziomTurreta].GetComponent<Animation>();
                            // The pitch pivot is pointed straight up so the opening sequence again
                            // slerps it from vertical down to +z.
                            tymObracamyGoraDol.LookAt(new Vector3(tymObracamyGoraDol.position.x, tymObracamyGoraDol.position.y + 50, tymObracamyGoraDol.position.z));
                        }
                        st = StatusTurreta.SilosAnimacjaOtwierania;
                    }
                    // A fresh timer start; for upgrades, SilosOtwarty also refreshes it while the
                    // silo animation plays.
                    czasPodnoszeniaIOpuszczaniaLufyStart = Time.time;
                }
            }
        }
    }

    /// <summary>
    /// Sets up level 0 after a purchase: activates its model, caches its Animation, points the
    /// pitch pivot straight up, starts opening the silo and calls cn.ColliderOnOff(true).
    /// </summary>
    private void PierwszeUruchomienie () {
        poziomTurreta = 0;
        if (turret[poziomTurreta] != null)
            turret[poziomTurreta].SetActive(true);
        animStrzal = turret[poziomTurreta].GetComponent<Animation>();
        tymObracamyGoraDol.LookAt(new Vector3(tymObracamyGoraDol.position.x, tymObracamyGoraDol.position.y + 50, tymObracamyGoraDol.position.z));
        st = StatusTurreta.SilosAnimacjaOtwierania;
        cn.ColliderOnOff(true);
    }
    public void DodajPrzeciwnika (Collider c) {
        // Laser turrets put every enemy, predators included, into the main list. Other turrets
        // read ZarzadzanieWrogiem from the collider, which must have that component.
        if (modelTurreta == TypDzialka.laser) {
            przeciwnicy.Add(c.transform);
        }
        else {
            ZarzadzanieWrogiem zw = c.GetComponent<ZarzadzanieWrogiem>();
            if (zw.typPojazdu == TypPojazdu.predator)
                przeciwnicyPredator.Add(c.transform);
            else
                przeciwnicy.Add(c.transform);
        }
    }
    public void UsunPrzeciwnika (Collider c) {
        // The lock is only flagged here, so Update reselects on its next Ostrzal frame. The
        // transform is removed from both lists because laser turrets file predators in the main
        // one.
        if (transformNamierzonyPrzeciwnik == c.transform) {
            wyjechalZaCollider = true;
        }
        przeciwnicy.Remove(c.transform);
        przeciwnicyPredator.Remove(c.transform);
    }
}
