using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the Image between yellow and white every 0.4 s of Time.time, which stops advancing at
/// time scale zero, so blinking pauses then.
/// </summary>
public class MruganieStart : MonoBehaviour {

    private Image i;

    private float coIleZmianaKoloru = 0.4f;

    private float czasTmp;

    private bool czyZolty;

	// Use this for initialization
	void Start () {
        i = GetComponent<Image>();
        czasTmp = Time.time + coIleZmianaKoloru;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > czasTmp)
        {
            if(!czyZolty)
            {
                czyZolty = true;
                i.color = Color.yellow;
                czasTmp = Time.time + coIleZmianaKoloru;
            }
            else
            {
                czyZolty = false;
                i.color = Color.white;
                czasTmp = Time.time + coIleZmianaKoloru;
            }
        }
	}
}
