using UnityEngine;

public class MissleMove : MonoBehaviour
{
    public float misslespeed;
    public GameObject prefab;
    float homingspeed;
    public Transform target;
    public bool homingmode;
    public float minturn;
    public float maxturn;
    public float speed = 1f;

    // Start is called before the first frame update
    void Start()
    {
        // Homing missiles fly at a third of misslespeed, e.g. 30 becomes 10.
        homingspeed = misslespeed / 3;
    }

    // Update is called once per frame
    void Update()
    {
        // if not tracking, or the target is gone, move in strait line with wobble
        if(!homingmode || target == null)
        {
            transform.Translate(0, 0, misslespeed * Time.deltaTime);
            // Each axis turns by a random rate between minturn and maxturn, scaled by frame time,
            // giving the wobble.
            transform.Rotate(Random.Range(minturn, maxturn) * Time.deltaTime, Random.Range(minturn, maxturn) * Time.deltaTime, Random.Range(minturn, maxturn) * Time.deltaTime);
            Destroy(gameObject, 5);
        }
        // if homing in on target start to solly towards them
        else if(homingmode)
        {
            // Needs target set before homingmode is switched on.
            Vector3 direction = target.position - transform.position;
            // At speed 1 and 60 fps, each frame closes about a sixtieth of the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction.normalized), Time.deltaTime * speed);
            transform.Translate(0, 0, homingspeed * Time.deltaTime);
            
        }
        Destroy(gameObject, 5);
    }
    // if missile hits something else that is not another missile
    void OnCollisionEnter(Collision collision)
    {
        // Missiles touching each other pass without exploding.
        if(collision.gameObject.tag != "Missile")
        {
            Instantiate(prefab, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }      
    }

    // I dont know why but this stuff breaks if I dont put it in the script
    void OnTriggerEnter(Collider other)
    {
        // if a missile hits an airnemy tag and there is no current target make the missile track that ship
        if(other.tag == "Airnemy" && target == null)
        {
            // Locks onto the first Airnemy only, since a set target is kept.
            homingmode = true;
            target = other.transform;
        }        
    }
}
