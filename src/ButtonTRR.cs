/*
 * Promotional button that removes itself after 60 seconds, when closed, or when it opens a store
 * page.
 */
using UnityEngine;

public class ButtonTRR : MonoBehaviour {
    private void Start()
	{
		Destroy(gameObject,60);
	}
	public void TRR()
	{
		Destroy(gameObject);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.anycompany.TheRotatingRoom");
	}
	public void Wylacz()
	{
		Destroy(gameObject);
	}
}
