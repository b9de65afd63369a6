/*
 * Self-propelled projectile: pushes its Rigidbody forward every frame and destroys itself on its
 * first collision or 5 seconds after Start.
 */
using UnityEngine;

public class PociskNaped : MonoBehaviour {

    public float silaNapedowa = 50000f;
    Rigidbody rb;
    float czas = 0;

    void Start()
    {
        rb = GetComponent<Rigidbody>();

        czas = Time.time + 5f;
    }

    void Update()
    {

        if(czas < Time.time)
        {
            Destroy(gameObject);
        }


        rb.AddForce(transform.TransformDirection(Vector3.forward) * silaNapedowa * Time.deltaTime);
    }

    void OnCollisionEnter(Collision c)
    {
        Destroy(gameObject);
    }
}
