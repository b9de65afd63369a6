/*
 * Button handlers that each open one fixed app store page through Application.OpenURL; neither
 * keeps any state.
 */
using UnityEngine;

public class Lasery : MonoBehaviour {

	public void LadujLasery()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.WeltaRex.LaserBalls");
    }

    public void LadujLaserSpin()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=norbetix.LaserSpin");
    }
}
