/*
 * A trigger box that forwards each entering and leaving collider to ZnajdzIZniszcz. It starts
 * disabled and is switched with ColliderOnOff.
 */
using UnityEngine;

public class ColliderNiszcz : MonoBehaviour {
    public ZnajdzIZniszcz ziz2;
    private BoxCollider bc;
    // Start is called before the first frame update
    void Start() {
        bc = GetComponent<BoxCollider>();
        // Nothing is reported until something calls ColliderOnOff(true).
        ColliderOnOff(false);
    }

    public void ColliderOnOff(bool czyWlaczyc) {
        bc.enabled = czyWlaczyc;
    }

    void OnTriggerEnter(Collider c) {
        ziz2.DodajPrzeciwnika(c);
    }

    void OnTriggerExit(Collider c) {
        ziz2.UsunPrzeciwnika(c);
    }
}
