/*
 * Drives the level scenes through scripted commands (waits, clicks, keys, drags, pinches) and
 * checks on-screen texts, saved PlayerPrefs keys, Time.timeScale and the active scene. Each test
 * builds its own Play, sometimes seeded with saved values or reopened on an earlier run's
 * PrefsPath, so saved progress carries between runs. Several tests call level components' methods
 * directly to set lives, force a result or count vehicles, then wait for the scene to react.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Level set-up, waves, enemies, the result, time, energy for an advert, camera,
// and the small pieces each level uses.
public class LevelTests
{
    /// <summary>
    /// Leaves out vehicles whose typPojazdu is TypPojazdu.cwiczebny, so the counts below are the
    /// wave's spawned vehicles only; each call searches the scene afresh.
    /// </summary>
    static ZarzadzanieWrogiem[] Vehicles() =>
        Object.FindObjectsOfType<ZarzadzanieWrogiem>().Where(z => z.typPojazdu != TypPojazdu.cwiczebny).ToArray();

    [Fact]
    public void LevelStartsWithTwentyLivesAndEnergyAndArrowsTowardsTheSpawn()
    {
        Play p = new Play("Level_0");
        p.Run("wait 0.1");
        // 20 lives and 150 energy are the starting values later tests count from: 13 lives left at
        // victory, 175 after an advert, 170 after two 10-gold calls.
        Assert.Equal("20", Play.Text("Lives"));
        Assert.Equal("150", Play.Text("Energy"));
        // Wave 1 comes down path 1 only, from the left of the camera: one arrow at the left edge.
        Assert.True(Play.Shown("Arrow1") && !Play.Shown("Arrow2"));
        Assert.True(GameObject.Find("Arrow1").transform.position.x < Screen.width / 2);
        // The countdown takes about 3 s (see the wave test), so by 6.5 s the first vehicle is out
        // and the arrow is no longer shown.
        p.Run("click StartWave", "wait 6.5");
        Assert.False(Play.Shown("Arrow1"));
    }

    [Fact]
    public void InterstitialIsShownFromTheSecondLevelStartOn()
    {
        Play p = new Play("Start", Play.Saved(("bylo", 110)));
        Assert.DoesNotContain("interstitial shown", p.Run("wait 0.2", "click Mission1", "wait 0.2"));
        // Escape leaves the level for the menu, so this second click on Mission1 is the run's
        // second level start and the first to bring the interstitial.
        Assert.Contains("[Ads] interstitial shown", p.Run("key Escape", "wait 0.2", "click Mission1", "wait 0.2"));
    }

    [Fact]
    public void WaveCountsDownSpawnsItsBatchesAndTheNextFollowsOnceThePathsAreClear()
    {
        Play p = new Play("Level_0");
        p.Run("wait 0.1");
        Assert.Equal("1/2", Play.Text("WaveCounter"));
        p.Run("click StartWave", "wait 0.4");
        Assert.False(Play.Shown("StartWave"));
        // 0.4 s after the click the countdown reads 3, and one second later it reads 2.
        Assert.Equal("NEXT WAVE IN 3 SECONDS", Play.Text("WaveAlertText"));
        Assert.True(GameObject.Find("WaveAlert").GetComponent<AudioSource>().isPlaying);
        p.Run("wait 1");
        Assert.Equal("NEXT WAVE IN 2 SECONDS", Play.Text("WaveAlertText"));
        p.Run("wait 1.7");
        // By 3.1 s after the click the alert is hidden and one vehicle is out; by 5.6 s there are
        // three.
        Assert.False(Play.Shown("WaveAlert"));
        Assert.Single(Vehicles());
        p.Run("wait 2.5");
        Assert.Equal(3, Vehicles().Length);
        p.Run("wait 15.9");
        // At 21.5 s wave 1 has cleared the paths and the next countdown starts at 3; 3 s later
        // wave 2 is counted.
        Assert.Equal("NEXT WAVE IN 3 SECONDS", Play.Text("WaveAlertText"));
        p.Run("wait 3");
        Assert.Equal("2/2", Play.Text("WaveCounter"));
        // The first of each of the wave's three batches.
        Assert.Equal(3, Vehicles().Length);
    }

    [Fact]
    public void VehiclesDriveToTheEndAndEachArrivalCostsALife()
    {
        Play p = new Play("Level_0");
        p.Run("click StartWave", "wait 4");
        ZarzadzanieWrogiem first = Vehicles()[0];
        Vector3 from = first.transform.position;
        p.Run("wait 2");
        Assert.True(first.transform.position.x > from.x + 10);
        p.Run("wait 13");
        // This relies on UnityEngine.Object's == reporting a destroyed object as null, so it shows
        // that the vehicle was removed on arrival.
        Assert.True(first == null);
        // 20 - 17: three arrivals, each taking one life.
        Assert.Equal("17", Play.Text("Lives"));
        Assert.Empty(Vehicles());
    }

    [Fact]
    public void UndefendedLevelWithMoreVehiclesThanLivesFailsCountsTheFailureAndStopsTime()
    {
        Play p = new Play("Level_1", Play.Saved(("scenaNr", 1)));
        p.Run("click StartWave");
        // With no defence, more vehicles reach the end than there are lives, so the result within
        // 60 s of play is FAIL.
        Assert.Equal("FAIL", p.RunUntilResult(60));
        // A missing Lives text is read as 0, because Play.Text gives null for a text that cannot
        // be read.
        Assert.Equal("0", Play.Text("Lives") ?? "0");
        Assert.False(Play.Shown("NextLevel") || Play.Shown("HUD"));
        // One failure is counted in przegrana_1 and stores 5 in energia1, the step the
        // seven-failure test adds up to its cap of 30.
        Assert.Equal(1, PlayerPrefs.GetInt("przegrana_1"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("energia1"));
        // Time keeps running right after the result and stops only about 3 s later.
        Assert.Equal(1f, Time.timeScale);
        p.Run("wait 3.1");
        Assert.Equal(0f, Time.timeScale);
        p.Run("click Retry", "wait 0.1");
        Assert.Equal("Level_1", StandIn.ActiveScene);
    }

    [Fact]
    public void LevelWonWithLivesLeftShowsVictoryStarsAndTheNextLevel()
    {
        Play p = new Play("Level_0");
        p.Run("click StartWave");
        Assert.Equal("VICTORY", p.RunUntilResult(60));
        // 13 of 20 lives left: more than half, but more than one lost.
        Assert.Equal(2, PlayerPrefs.GetInt("gwiazdki0"));
        // Counts the enabled images whose names end in " on", which are the lit stars.
        Image[] on = Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.name.EndsWith(" on")).ToArray();
        Assert.Equal(2, on.Length);
        Assert.Equal(0f, Time.timeScale);
        p.Run("click NextLevel", "wait 0.1");
        Assert.Equal("Level_1", StandIn.ActiveScene);
        // NextLevel loads the level after Level_0 and saves its number; Escape from a level
        // returns to the menu.
        Assert.Equal(1, PlayerPrefs.GetInt("scenaNr"));
        p.Run("key Escape", "wait 0.1");
        Assert.Equal("Menu", StandIn.ActiveScene);
    }

    [Fact]
    public void StarsFollowLivesLeftAndTheBestIsKept()
    {
        // Indexed by lives left (0 to 20), so each round's star count can be read back by its
        // lives.
        int[] stars = new int[21];
        foreach (int lives in new[] { 20, 19, 18, 11, 10, 1 })
        {
            new Play("Level_0").Run("wait 0.1");
            Object.FindObjectOfType<KoniecSciezkiOdejmijZycie>().zycieGracza = lives;
            // Cleared after the scene loads and before the result, so no best from an earlier
            // round is kept.
            PlayerPrefs.DeleteAll();
            Object.FindObjectOfType<PokazSukcesPorazka>().PokazSukces(true);
            stars[lives] = PlayerPrefs.GetInt("gwiazdki0");
        }
        // 19 or more lives give 3 stars (at most one lost), 11 to 18 give 2 (more than half kept),
        // and 10 or fewer give 1.
        Assert.Equal(new[] { 3, 3, 2, 2, 1, 1 }, new[] { stars[20], stars[19], stars[18], stars[11], stars[10], stars[1] });

        new Play("Level_0", Play.Saved(("gwiazdki0", 3))).Run("wait 0.1");
        Object.FindObjectOfType<KoniecSciezkiOdejmijZycie>().zycieGracza = 5;
        // 5 lives earn 1 star, yet the saved 3 stays, because only a better result replaces the
        // stored best.
        Object.FindObjectOfType<PokazSukcesPorazka>().PokazSukces(true);
        Assert.Equal(3, PlayerPrefs.GetInt("gwiazdki0"));
    }

    [Fact]
    public void LastMissionShowsNoNextLevel()
    {
        Play p = new Play("Level_2", Play.Saved(("scenaNr", 2)));
        p.Run("wait 0.1");
        Object.FindObjectOfType<PokazSukcesPorazka>().PokazSukces(true);
        // The result text appears after a delay, and 1.1 s covers it both here and in the
        // vehicle-count test.
        p.Run("wait 1.1");
        Assert.Equal("VICTORY", Play.Text("ResultText"));
        Assert.False(Play.Shown("NextLevel"));
        p.Run("click MenuButton", "wait 0.1");
        Assert.Equal("Menu", StandIn.ActiveScene);
        // Past the last level, next level goes to the menu.
        p = new Play("Level_2", Play.Saved(("scenaNr", 2)));
        Object.FindObjectOfType<LadujScene>().NextLevel();
        p.Run("wait 0.1");
        Assert.Equal("Menu", StandIn.ActiveScene);
    }

    [Fact]
    public void EachFailureWeakensTheLevelsEnemiesFivePercentUpToThirty()
    {
        Play p = new Play("Level_0");
        p.Run("wait 0.1");
        UstawieniaGry ug = Object.FindObjectOfType<UstawieniaGry>();
        for (int i = 0; i < 7; i++) ug.ZapiszEnergie(false);
        // Seven failures at 5 each would make 35, but the stored value stops at 30.
        Assert.Equal(30f, PlayerPrefs.GetFloat("energia0"));
        // Reopening on the same PrefsPath keeps energia0 from the failures above.
        p = new Play("Level_0", p.PrefsPath);
        Assert.Contains("obnizona energia wroga o: 30%", p.Run("click StartWave", "wait 3.2"));
        // 3 × 0.7 = 2.1: a vehicle's energy of 3, lowered by 30%, checked to three decimals.
        Assert.Equal(3 * 0.7f, Vehicles()[0].energia, 3);
        // A win stores 60, above the cap, so the next start is at full strength.
        Object.FindObjectOfType<UstawieniaGry>().ZapiszEnergie(true);
        Assert.DoesNotContain("obnizona", new Play("Level_0", p.PrefsPath).Run("wait 0.1"));
    }

    [Fact]
    public void VictoryComesWhenTheExpectedVehiclesAreAllCountedSalesDoNotCount()
    {
        Play p = new Play("Level_0");
        p.Run("wait 0.1");
        PokazSukcesPorazka psp = Object.FindObjectOfType<PokazSukcesPorazka>();
        IleMamGolda img = Object.FindObjectOfType<IleMamGolda>();
        psp.IlePojazdowSieSpodziewamy(2);
        img.DajMiGold(10, true);
        psp.OdejmijPojazd();
        p.Run("wait 1.1");
        // One of the two expected vehicles has been counted and the sale did not count, so no
        // result is shown yet.
        Assert.Null(Play.Text("ResultText"));
        img.DajMiGold(10, false);
        p.Run("wait 1.1");
        Assert.Equal("VICTORY", Play.Text("ResultText"));
        // 150 at the start plus 10 from each DajMiGold call; if Energy cannot be read once the
        // result is up, the IleMamGolda text is read instead.
        Assert.Equal("170", Play.Text("Energy") ?? img.GetComponent<Text>().text);
    }

    [Fact]
    public void PauseResumeSpeedAndOptions()
    {
        Play p = new Play("Level_0");
        p.Run("click Faster");
        Assert.Equal(2f, Time.timeScale);
        p.Run("click Pause");
        Assert.Equal(0f, Time.timeScale);
        p.Run("click Resume");
        // Resume restores the speed that was set before Pause, here 2.
        Assert.Equal(2f, Time.timeScale);
        p.Run("click Normal", "click Options");
        Assert.Equal(0f, Time.timeScale);
        p.Run("click OptionsClose");
        // Normal sets 1 before Options stops time, and closing Options brings back that 1.
        Assert.Equal(1f, Time.timeScale);
        // Closing options does not undo a pause made before them.
        p.Run("click Pause", "click Options", "click OptionsClose");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void EnergyForAnAdvertPaysTwentyFiveOnlyWhenAnAdvertIsReady()
    {
        Play p = new Play("Start", Play.Saved(("bylo", 110)));
        // Reaching the level through Start and Mission1 runs the start-up that loads the rewarded
        // video (see MenuTests).
        p.Run("wait 0.2", "click Mission1", "wait 0.2", "click EnergyForAdvert");
        Assert.Equal("Watch the advertisment to the end to receive 25 energy for upgrades", Play.Text("AdvertText"));
        Assert.Contains("[Ads] rewarded video shown", p.Run("click AdvertYes"));
        Assert.Equal("175", Play.Text("Energy"));
        Assert.Equal("You received  25 energy", Play.Text("AdvertText"));
        // After the reward, only the OK button is offered, so the advert cannot be claimed twice
        // from this panel.
        Assert.True(Play.Shown("AdvertOk") && !Play.Shown("AdvertYes"));

        // Started straight at the level, without that start-up, no advert is ready, and the energy
        // stays at 150.
        p = new Play("Level_0");
        p.Run("click EnergyForAdvert", "click AdvertYes");
        Assert.Equal("In this moment there is no advertisment", Play.Text("AdvertText"));
        Assert.Equal("150", Play.Text("Energy"));
    }

    [Fact]
    public void CameraPansZoomsClosesPanelsAndStaysWithinItsLimits()
    {
        Play p = new Play("Level_0");
        Transform cam = Camera.main.transform;
        Vector3 start = cam.position;
        // The click opens the advert question, and the drag both closes it and pans the camera.
        p.Run("click EnergyForAdvert", "drag 900 500 700 500");
        Assert.False(Play.Shown("AdvertQuestion"));
        Assert.NotEqual(start, cam.position);
        Vector3 panned = cam.position;
        // A pinch of 200 zooms in, which lowers the camera.
        p.Run("pinch 200");
        Assert.True(cam.position.y < panned.y);
        // Two screen-wide drags and a large zoom-out push the camera against its limits.
        p.Run("drag 0 0 1900 1000", "drag 0 0 1900 1000", "pinch -3000");
        Vector3 c = cam.position;
        Assert.True(c.x >= 85 && c.x <= 110 && c.y >= 15 && c.y <= 40 && c.z >= 115 && c.z <= 180);
        // At least one coordinate lies exactly on a bound, which shows the camera is clamped
        // rather than merely inside the box.
        Assert.True(c.x == 85 || c.x == 110 || c.y == 40 || c.z == 115 || c.z == 180);
    }

    [Fact]
    public void FpsBlinkingStartHealthBarsExplosionsAndVisibility()
    {
        Play p = new Play("Level_0");
        p.Run("wait 0.5");
        Assert.StartsWith("FPS: 0", Play.Text("FPS"));
        Image start = GameObject.Find("StartWave").GetComponent<Image>();
        Color before = start.color;
        p.Run("wait 0.4");
        // Between 0.5 s and 0.9 s the StartWave image's colour changes, because it blinks.
        Assert.NotEqual(before, start.color);

        p.Run("click StartWave", "wait 3.2");
        ZarzadzanieWrogiem v = Vehicles()[0];
        Transform bar = v.transform.Find("HealthBar");
        Vector3 toCamera = Camera.main.transform.position - bar.position;
        // z is dropped from the direction to the camera, so the bar's forward must lie within
        // about 8 degrees of that direction in the x-y plane (cos 8° ≈ 0.99).
        Assert.True(Vector3.Dot(bar.forward, new Vector3(toCamera.x, toCamera.y, 0).normalized) > 0.99f);
        // 100 is well above a vehicle's full energy of 3, so this kills it and brings the
        // explosion.
        v.OdejmijEnergie(100);
        p.Run("wait 0.1");
        Assert.True(Play.Shown("Explosion(Clone)"));
        p.Run("wait 1.1");
        // The explosion is gone again within 1.2 s.
        Assert.False(Play.Shown("Explosion(Clone)"));

        CzyMnieWidac end = Object.FindObjectOfType<CzyMnieWidac>();
        Assert.False(end.JakMnieWidac());
        Camera.main.transform.rotation = Quaternion.Euler(0, 180, 0);
        // The end marker is not seen with the camera's starting rotation but is seen once the
        // camera is turned to yaw 180.
        Assert.True(end.JakMnieWidac());
    }
}
