using UnityEngine;

/// <summary>
/// Destroys its object czasSamozniszczenia seconds after Start, measured in scaled time.
/// </summary>
public class DestroyCos : MonoBehaviour {
    public float czasSamozniszczenia = 1;
    private float czas;
    // Start is called before the first frame update
    void Start() {
        czas = Time.time + czasSamozniszczenia;
    }

    // Update is called once per frame
    void Update() {
        if (czas < Time.time)
            Destroy(gameObject);
    }
}
