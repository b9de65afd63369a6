/*
 * Spawns a cannon shot each frame the left mouse button is held. It fires only when the
 * MouseRotate on the grandparent is controlled, and the LookDouble on the parent has firetime at
 * or below zero and a number equal to shootnumber. After a shot it calls lookDouble.one(1) or
 * zero(1).
 */
using UnityEngine;

public class DBCannonShoot : MonoBehaviour
{
    [SerializeField] public GameObject bullet;
    [SerializeField] public GameObject flash;
    [SerializeField] public GameObject shell;
    MouseRotate rider;
    LookDouble lookDouble;
    public int shootnumber;
    public AudioClip cashoot;



    void Start()
    {
        rider = transform.parent.parent.GetComponent<MouseRotate>();
        lookDouble = transform.parent.GetComponent<LookDouble>();
        // Plays the CannonShoot clip at double speed. Start throws if the Animation has no clip by
        // that name.
        GetComponent<Animation>()["CannonShoot"].speed = 2.0f;


    }

    void Update()
    {
        if (rider.controlled && Input.GetMouseButton(0) && lookDouble.firetime <= 0.0f && lookDouble.number == shootnumber)
        {
            if (rider.controlled)
            {
                GetComponent<Animation>().Play("CannonShoot");
                // Bullet and flash spawn 2 units ahead along the barrel and 0.1 to its right; the
                // shell spawns 0.5 behind.
                Instantiate(bullet, transform.position + transform.forward * 2 + transform.right * 0.1f, transform.rotation);
                Instantiate(flash, transform.position + transform.forward * 2 + transform.right * 0.1f, transform.rotation);
                Instantiate(shell, transform.position - transform.forward * 0.5f, transform.rotation);
                GetComponent<AudioSource>().PlayOneShot(cashoot);
                // A shootnumber other than 0 or 1 still fires but calls neither LookDouble method.
                if (shootnumber == 0)
                {
                    lookDouble.one(1);
                }
                if (shootnumber == 1)
                {
                    lookDouble.zero(1);
                }
            }
        }




    }
}
