/*
 * Blinks the attached UI Image between yellow and white, switching colour every 0.4 seconds of
 * scaled game time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MruganieStart : MonoBehaviour {

    private Image obrazek;

    private float coIleZmianaKoloru = 0.4f;

    private float czasZmianyKoloru;

    private bool czyZolty;

	// Use this for initialization
	void Start () {
        obrazek = GetComponent<Image>();
        czasZmianyKoloru = Time.time + coIleZmianaKoloru;
	}
	
	// Update is called once per frame
	void Update () {
		// czyZolty tracks the current colour, so each expiry flips it and schedules the next
		// switch 0.4 seconds later.
		if(Time.time > czasZmianyKoloru)
        {
            if(!czyZolty)
            {
                czyZolty = true;
                obrazek.color = Color.yellow;
                czasZmianyKoloru = Time.time + coIleZmianaKoloru;
            }
            else
            {
                czyZolty = false;
                obrazek.color = Color.white;
                czasZmianyKoloru = Time.time + coIleZmianaKoloru;
            }
        }
	}
}
