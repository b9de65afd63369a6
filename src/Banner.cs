/*
 * Promotional banner that removes itself after 60 seconds, or on click records an analytics event,
 * removes itself and opens a store page.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Analytics;


public class Banner : MonoBehaviour {
	private void Start()
	{
		Destroy(gameObject,60);
	}
	public void LaserSpin()
	{
		Dictionary<string, object> info = new Dictionary<string, object>();
		info.Add("LS_Banner",1);
		Analytics.CustomEvent("MojaReklamaKlikniecie", info);
        Destroy(gameObject);
        Application.OpenURL("https://play.google.com/store/apps/details?id=norbetix.LaserSpin");

	}
}
