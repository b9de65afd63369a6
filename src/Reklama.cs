/*
 * Persistent ad manager created in the startup scene. It initializes the mobile ads SDK, preloads
 * an interstitial and a rewarded video, and then loads the Menu scene. Because the object survives
 * scene loads, loaded ads remain available in later scenes. A completed rewarded video is
 * forwarded to a GoldZaReklame found in whichever scene is current.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class Reklama : MonoBehaviour {

    private InterstitialAd interstitial;
	private RewardBasedVideoAd rewardBasedVideo;

    private string apId = "ca-app-pub-0000000000000000~0000000000";
    private string fullScreenID = "ca-app-pub-0000000000000000/0000000000";
    private string fullScreenIdNagroda = "ca-app-pub-0000000000000000/1111111111";


    GoldZaReklame gzr;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        MobileAds.Initialize(apId);

        interstitial = new InterstitialAd(fullScreenID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;

        RequestRewardedVideo();

        SceneManager.LoadScene("Menu");
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {

        // The cached reference compares as null once its scene unloads, so it is looked up again
        // on any reward while missing.
        if (gzr == null)
        {
            gzr = FindObjectOfType<GoldZaReklame>();
        }
        
        if (gzr != null)
        {
            gzr.ReklamaSukces();
        }
    }

    public bool CzyJestReklamaZnagroda()
    {
        if(rewardBasedVideo.IsLoaded())
        {
            return true;
        }
        else
        {
            // A failed check starts a new rewarded load, so a later check can succeed.
            RequestRewardedVideo();
            return false;
        }
    }

    public void PokazReklameZnagroda()
    {
        if(rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    private void RequestRewardedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), fullScreenIdNagroda);
    }

    public bool NastepnyFullScreen()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            // An interstitial is shown only once, so a fresh one is created and loaded right after
            // showing.
            interstitial = new InterstitialAd(fullScreenID);
            AdRequest request = new AdRequest.Builder().Build();
            interstitial.LoadAd(request);
            return true;
        }

        AdRequest r = new AdRequest.Builder().Build();
        interstitial.LoadAd(r);
        return false;
    }

}
