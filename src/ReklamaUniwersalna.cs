using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Video;
using AOT;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
  public MonoPInvokeCallbackAttribute(System.Type type) { }
} 


/// <summary>
/// Shows once: any nonzero "bylo" in PlayerPrefs marks the promo as seen on this device.
/// </summary>
public class ReklamaUniwersalna : MonoBehaviour {
	
	private void Awake()
	{
		// GetInt returns 0 when the key is missing, so a first launch lands here and the game
		// canvas stays hidden until the promo closes.
		if (PlayerPrefs.GetInt("bylo") == 0) 
		{
			if (canvasWlasciwy != null)
			{
				canvasWlasciwy.SetActive(false);
			}
			wlaczony = false;
			UI.SetActive(false);
		}
		else {
			WylaczReklame();
		}
	}
		
	void Start () {
		tytul.text = tytulString;
		vp.clip = vc;
	}

	public void WejdzDoSklepu(){
		Application.OpenURL(link);
		WylaczReklame();
	}

	public void WylaczReklame(){
		// Written before Destroy so both exits, closing and the store link, suppress the promo on
		// later launches.
		PlayerPrefs.SetInt("bylo",110);
		if (canvasWlasciwy != null)
		{
			canvasWlasciwy.SetActive(true);
		}
		Destroy(gameObject);
	}

	void Update () {
		// wlaczony makes this run once; UI and video start together.
		if (!wlaczony && Time.time > czasStart) {
			wlaczony = true;
			UI.SetActive(true);
			vp.Play();
		}
		if (krawedz != null) {
			// Zooms out 0.02 per frame while krawedz is left of the viewport edge, in while
			// krawedzMargines is right of it; it rests between the two markers.
			if (kamera.WorldToScreenPoint(krawedz.position).x < Screen.width * kamera.rect.x) {
				kamera.orthographicSize += 0.02f;
			}
			else if (kamera.WorldToScreenPoint(krawedzMargines.position).x > Screen.width * kamera.rect.x) {
				kamera.orthographicSize -= 0.02f;
			}
		}
	}

	public GameObject UI;
	public string tytulString = "Dunk Time"; //ustaw tę wartość w odniesieniu do aktualnej gry
	//'tytul' to obiekt ("BannerGotowy"/"Tytul"), gdzie wyświetlany jest tytuł reklamy.

	public GameObject canvasWlasciwy;
	public VideoClip vc; 
	public Sprite obrazekWTle; //tylko referencja, nie używane w programie
	public SpriteRenderer obrazek;
	public VideoPlayer vp;
	public Text tytul;
    public string link = "https://play.google.com/store/apps/details?id=com.LanmeLia.DunkTime";
    public Camera kamera;
	public Transform krawedz;
	public Transform krawedzMargines;
	private float czasStart; //ile minęło czasu od gry, do momentu załadowania vidoe/picture
	private float tyleOdczekajZanimAktywujeszButton = 0.5f; //ile sekund musi zajć zanim button będzie włączony
        private bool wlaczony; // true, jeśli već fo momentu,w którym playback ma startować
}


public class AnalitykaUnity : MonoBehaviour {

	void Start () {
		JakaZaladowanoScene();
	}

	public void JakaZaladowanoScene(string nazwaSceny = "")
	{
		// Without a name the active scene is reported.
		if (nazwaSceny == "")
			nazwaSceny = SceneManager.GetActiveScene().name;
		Dictionary<string, object> info = new Dictionary<string, object>();
		info.Add(nazwaSceny, 1);
		Analytics.CustomEvent("ZaladowanaScena", info);
	}

}
