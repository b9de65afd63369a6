/*
 * Homing rocket: NadajCel arms it with a target and a damage amount, Update steers it toward the
 * target's last accepted position, and Wybuch damages nearby enemies by distance, spawns the
 * explosion object and destroys the rocket. Nothing moves until NadajCel has run.
 */
using UnityEngine;

public class LotRakiety : MonoBehaviour {

    public AudioSource aS;
    public MeshRenderer mr;
    public LayerMask layer = -1;

    public GameObject ogien;
    public GameObject wybuch;

    float predkoscLotu = 15f;
    float minPredkoscLotu = 12f;
    float maxPredkoscLotu = 18f;
    float radius = 6f;

    Vector3 tuLec = Vector3.zero; 

    Transform cel;

    bool start;

    float zabierzEnergie;
    float celY;
    float czasZniszczenia;

    void Start()
    {
        // Absolute 30-second lifetime deadline, checked in Update, so it only forces an explosion
        // once the rocket is armed.
        czasZniszczenia = Time.time + 30f;
    }

    public void NadajCel(Collider t, float ileZabracEnergii)
    {
        zabierzEnergie = ileZabracEnergii;
        cel = t.transform;
        // The target's starting height, used in Update to decide whether its position is still
        // followed.
        celY = cel.position.y;

        if(cel != null)
        {
          
            start = true;
            aS.Play();
            ogien.SetActive(true);

            // Each rocket gets its own speed between 12 and 18 units per second.
            predkoscLotu = Random.Range(minPredkoscLotu, maxPredkoscLotu);

        }
        else{
            Debug.Log("?co jest grane?");
        }

    }

    void Update()
    {
        if (start)
        {

            if (cel != null && cel.position != Vector3.zero)
            {
                // The destination is refreshed only while the target stays at its starting height
                // and away from the origin; otherwise the rocket keeps flying to the last stored
                // point and explodes there.
                if (celY == cel.position.y)
                {
                    tuLec = cel.position;
                }
            }
            
            transform.position = Vector3.MoveTowards(transform.position, tuLec, Time.deltaTime * predkoscLotu);
            Vector3 newDir = Vector3.RotateTowards(transform.forward, tuLec - transform.position, Time.deltaTime * 5f, 0.0f);

            transform.rotation = Quaternion.LookRotation(newDir);


            if(Vector3.Distance(transform.position, tuLec) < 0.05f)
            {
                Wybuch();
            }

            if(czasZniszczenia < Time.time)
            {
                Wybuch();
            }
        }
    }

    public void Wybuch()
    {

        // Guard so that a second call, from Update or elsewhere, cannot deal damage twice.
        if(!start){return;}

        start = false;
        ogien.SetActive(false);
        mr.enabled = false;

        Collider[] collidersHit = Physics.OverlapSphere(transform.position, radius, layer);
        foreach (Collider c in collidersHit)
        {
            if (c != null)
            {
                ZarzadzanieWrogiem wrog = c.GetComponent<ZarzadzanieWrogiem>();
                if (wrog != null)
                {            
                    float distance = Vector3.Distance(transform.position, c.transform.position);
                    float damage = 0;
                    if (distance < radius)
                    {
                        // Linear falloff: with radius 6, an enemy 3 units away gets damage 0.5, so
                        // 20 energy removes 10, or 1 from a zPolemSilowym vehicle.
                        damage = 1 - (distance / radius);
                    }
                    if (wrog.typPojazdu == TypPojazdu.zPolemSilowym)
                    {
                        wrog.OdejmijEnergie((zabierzEnergie / 10f) * damage);
                    }
                    else
                    {
                        wrog.OdejmijEnergie(zabierzEnergie * damage);
                    }
                }
            }
        }

        Instantiate(wybuch, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

}
