/*
 * Drives start-up and the menu through scripted commands and checks printed lines (ads, scene
 * loads, opened addresses, analytics events), mission-list images and saved PlayerPrefs keys.
 * Tests seed saved values with Play.Saved and reopen a run's PrefsPath to show that progress and
 * one-time choices persist from one run of the program to the next. Enabled reads a named object's
 * Image.enabled flag, while Play.Shown and Play.Text read what is displayed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Start-up, the mission list, scene loading, progress, rate us, cross-promotion.
public class MenuTests
{
    /// <summary>
    /// The address that the rate-us button and a 4- or 5-star confirm must print after
    /// [Application.OpenURL].
    /// </summary>
    const string Store = "https://play.google.com/store/apps/details?id=com.PelraNex.TowerDefence3DDesertStrike";

    static bool Enabled(string image) => GameObject.Find(image).GetComponent<Image>().enabled;

    [Fact]
    public void StartUpInitialisesAdsKeepsTheAdvertObjectAndLoadsTheMenu()
    {
        // Play() with no scene starts from the program's first scene, which within 0.2 s sets up
        // ads, loads both adverts and moves to the menu.
        Play p = new Play();
        string printed = p.Run("wait 0.2");
        Assert.Contains("[Ads] MobileAds.Initialize", printed);
        Assert.Contains("[Ads] interstitial loaded", printed);
        Assert.Contains("[Ads] rewarded video loaded", printed);
        Assert.Contains("[Scene] Menu loaded", printed);
        // The advert object is still present after the menu loads.
        Assert.NotNull(Object.FindObjectOfType<Reklama>());
    }

    [Fact]
    public void MissionListShowsSavedStarsAndLocksMissionsAfterOneWithout()
    {
        new Play("Menu", Play.Saved(("bylo", 110), ("gwiazdki0", 2))).Run("wait 0.1");
        Assert.Equal("Mission 1", Play.Text("Mission1 label"));
        // gwiazdki0 = 2 lights two of Mission1's stars and shows its third one off.
        Assert.True(Enabled("Mission1 star2 on") && !Enabled("Mission1 star3 on") && Enabled("Mission1 star3 off"));
        Assert.False(Enabled("Mission2 lock"));
        // Mission2 is open because mission 1 has stars, and Mission3 is locked because mission 2
        // has none.
        Assert.True(Enabled("Mission3 lock"));
        Assert.False(Play.Shown("Mission3 stars"));
        Play p = new Play("Menu", Play.Saved(("bylo", 110)));
        // Without saved stars, Mission2 is locked and cannot be clicked, so the scene stays Menu.
        Assert.Contains("nothing to click: Mission2", p.Run("wait 0.1", "click Mission2"));
        Assert.Equal("Menu", StandIn.ActiveScene);
    }

    [Fact]
    public void LockRuleLooksOnlyAtThePreviousMission()
    {
        // Mission 3 opens on mission 2's stars even while mission 2 itself is locked.
        new Play("Menu", Play.Saved(("bylo", 110), ("gwiazdki1", 1))).Run("wait 0.1");
        // Mission2 stays locked because gwiazdki0, mission 1's stars, is not set.
        Assert.True(Enabled("Mission2 lock"));
        Assert.False(Enabled("Mission3 lock"));
    }

    [Fact]
    public void MissionButtonSavesItsNumberAndLoadsTheLevelEscapeInTheMenuQuits()
    {
        Play p = new Play("Menu", Play.Saved(("bylo", 110), ("gwiazdki0", 1)));
        p.Run("wait 0.1", "click Mission2");
        // Mission2 is labelled level 2 but loads Level_1 and stores scenaNr 1, because scene names
        // and keys count from 0.
        Assert.Equal("LOADING LEVEL 2", Play.Text("LoadingText"));
        p.Run("wait 0.1");
        Assert.Equal("Level_1", StandIn.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("scenaNr"));
        // The menu sets the time back to normal after a level that stopped it.
        p.Run("click Pause", "key Escape", "wait 0.1");
        Assert.Equal("Menu", StandIn.ActiveScene);
        // Time was stopped by Pause in the level, and the menu sets it back to 1.
        Assert.Equal(1f, Time.timeScale);
        // Escape in the menu quits the program.
        Assert.Contains("[Application.Quit]", p.Run("key Escape"));
        Assert.True(StandIn.QuitRequested);
    }

    [Fact]
    public void UnlockAllAndResetAndProgressOutlivesTheProgram()
    {
        Play p = new Play("Menu", Play.Saved(("bylo", 110)));
        p.Run("wait 0.1", "click UnlockAll", "wait 0.1");
        Assert.False(Enabled("Mission3 lock"));
        // UnlockAll opens every mission and gives each three stars.
        Assert.True(Enabled("Mission3 star3 on"));
        // A second run of the program on the same file.
        new Play("Menu", p.PrefsPath).Run("wait 0.1");
        Assert.False(Enabled("Mission3 lock"));
        new Play("Menu", p.PrefsPath).Run("wait 0.1", "click Reset", "wait 0.1", "click PromoClose");
        // Reset locks missions 2 and 3 again.
        Assert.True(Enabled("Mission2 lock") && Enabled("Mission3 lock"));
    }

    [Fact]
    public void RateUsButtonOpensTheStoreOnceMissionThreeHasAStar()
    {
        Play p = new Play("Menu", Play.Saved(("bylo", 110), ("gwiazdki2", 1)));
        Assert.Contains("[Application.OpenURL] " + Store, p.Run("wait 0.1", "click RateUsButton"));
        // The button hides after opening the store, and the next run shows neither it nor the star
        // panel button.
        Assert.False(Play.Shown("RateUsButton"));
        new Play("Menu", p.PrefsPath).Run("wait 0.1");
        Assert.False(Play.Shown("RateUsButton") || Play.Shown("RateStars"));
    }

    [Fact]
    public void RateUsButtonsNeedAStarOnMissionThreeAndNoEarlierConfirm()
    {
        new Play("Menu", Play.Saved(("bylo", 110), ("gwiazdki1", 3))).Run("wait 0.1");
        // Stars on mission 2 do not count; only a star on mission 3 brings the rate-us buttons.
        Assert.False(Play.Shown("RateUsButton") || Play.Shown("RateStars"));
        new Play("Menu", Play.Saved(("bylo", 110), ("gwiazdki2", 1), ("czyWduszonoButton", 555))).Run("wait 0.1");
        // A saved czyWduszonoButton hides both buttons even with mission 3 starred.
        Assert.False(Play.Shown("RateUsButton") || Play.Shown("RateStars"));
    }

    [Fact]
    public void StarPanelSendsFourOrFiveStarsToTheStoreAndThanksForFewer()
    {
        Play p = new Play("Menu", Play.Saved(("bylo", 110), ("gwiazdki2", 1)));
        p.Run("wait 0.1", "click RateStars", "click Star4");
        // Choosing 4 lights stars up to the fourth and leaves the fifth off.
        Assert.True(Play.Shown("Star4 on") && !Play.Shown("Star5 on") && Play.Shown("Star5 off"));
        Assert.Contains("[Application.OpenURL] " + Store, p.Run("click StarsConfirm"));
        Assert.False(Play.Shown("ThanksPanel") || Play.Shown("StarsPanel") || Play.Shown("RateStars"));
        // A 4-star confirm opens the store, closes every rating panel and saves the chosen count
        // in dalGwiazdek.
        Assert.Equal(4, PlayerPrefs.GetInt("dalGwiazdek"));

        p = new Play("Menu", Play.Saved(("bylo", 110), ("gwiazdki2", 1)));
        Assert.DoesNotContain("OpenURL", p.Run("wait 0.1", "click RateStars", "click Star2", "click StarsConfirm"));
        // Fewer than 4 stars open nothing and show the thanks panel instead.
        Assert.True(Play.Shown("ThanksPanel"));
    }

    [Fact]
    public void LinksBannerAndTheRotatingRoom()
    {
        Play p = new Play("Menu", Play.Saved(("bylo", 110)));
        p.Run("wait 0.1");
        // AnalitykaUnity reports its scene once per load.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(p.Output, @"ZaladowanaScena \{Menu: 1\}"));
        Assert.Contains("id=com.WeltaRex.LaserBalls", p.Run("wait 0.1", "click LaserBalls"));
        string banner = p.Run("click Banner");
        // A banner click sends a custom analytics event, opens the banner's store page and hides
        // the banner.
        Assert.Contains("[Analytics.CustomEvent] MojaReklamaKlikniecie {LS_Banner: 1}", banner);
        Assert.Contains("id=norbetix.LaserSpin", banner);
        Assert.False(Play.Shown("Banner"));
        // Closing this panel opens no address.
        Assert.DoesNotContain("OpenURL", p.Run("click TRRClose"));
        Assert.False(Play.Shown("TRR"));

        new Play("Menu", p.PrefsPath).Run("wait 59");
        // On the next run the banner and this panel are shown by 59 s and hidden again 1.1 s
        // later, so they show only for a short window.
        Assert.True(Play.Shown("Banner") && Play.Shown("TRR"));
        Host.Execute("wait 1.1");
        Assert.False(Play.Shown("Banner") || Play.Shown("TRR"));
    }

    [Fact]
    public void PromoHidesTheMenuOnTheFirstLaunchOnly()
    {
        Play p = new Play("Menu");
        p.Run("wait 0.1");
        // With no saved values the promo covers the menu, so Mission1 is not shown and the promo
        // video plays.
        Assert.False(Play.Shown("Mission1"));
        Assert.Equal("Dunk Time", Play.Text("PromoTitle"));
        Assert.True(Object.FindObjectOfType<UnityEngine.Video.VideoPlayer>().isPlaying);
        Assert.Contains("id=com.LanmeLia.DunkTime", p.Run("click PromoStore"));
        // Following the promo's store link also closes the promo and shows the menu.
        Assert.True(Play.Shown("Mission1"));
        Assert.False(Play.Shown("Promo"));
        new Play("Menu", p.PrefsPath).Run("wait 0.1");
        // A second run on the same prefs file shows the menu with no promo.
        Assert.True(Play.Shown("Mission1"));
        Assert.False(Play.Shown("PromoUI"));
    }
}
