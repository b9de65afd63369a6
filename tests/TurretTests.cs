/*
 * End-to-end tests that drive the example through Play: each test loads a level with a fresh saved
 * progress file, clicks spots and buy, upgrade or sell buttons by object name, and advances time
 * with "wait" commands. Helpers place vehicles built from the level's own wave prefabs at fixed
 * positions, then the tests read their energia or the UI texts. Energy amounts show the prices:
 * level 0 starts at 150, a cannon costs 50, a rocket 100, and the three upgrades cost 50, 100 and
 * 150.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Buying, fighting, upgrading and selling turrets on a level's spots.
public class TurretTests
{
    /// <summary>
    /// Indexed by the integer value of TypDzialka in Buy, so its order must follow that enum's
    /// order.
    /// </summary>
    static readonly string[] names = { "Cannon", "Laser", "Tesla", "Rocket" };

    /// <summary>A level entered as mission n, with extra energy.</summary>
    static Play Level(int n, int extra = 0)
    {
        // Play.Saved writes scenaNr = n into a new prefs file, and the game is started directly in
        // that level's scene with that file.
        Play p = new Play("Level_" + n, Play.Saved(("scenaNr", n)));
        // Advances the game once, so the scene's objects exist before the FindObjectOfType call
        // below.
        p.Run("wait 0.1");
        // Adds the extra energy; with the default of 0 the level's own starting amount is left.
        Object.FindObjectOfType<IleMamGolda>().DajMiGoldZReklamy(extra);
        return p;
    }

    /// <summary>
    /// The first click on a buy button only shows the turret's stats and the second one buys it.
    /// Settle then lets the build animation finish, 2.5 seconds by default.
    /// </summary>
    static void Buy(Play p, string spot, TypDzialka typ, float settle = 2.5f) =>
        p.Run("click " + spot, "click Buy" + names[(int)typ], "click Buy" + names[(int)typ], "wait " + settle);

    /// <summary>A vehicle of the level's own prefab standing still at (x, z).</summary>
    static ZarzadzanieWrogiem Put(TypPojazdu typ, float x, float z, float energia = 100)
    {
        // Searches every RobWave's jf entries for the first wrog prefab of the requested type.
        // First throws if the level has no wave with that vehicle.
        GameObject prefab = Object.FindObjectsOfType<RobWave>().SelectMany(r => r.jf).Select(j => j.wrog)
            .First(w => w.GetComponent<ZarzadzanieWrogiem>().typPojazdu == typ);
        ZarzadzanieWrogiem v = Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity).GetComponent<ZarzadzanieWrogiem>();
        // Put vehicles start at 100 unless told otherwise, which the FirstHit loop relies on.
        v.energia = energia;
        return v;
    }

    /// <summary>The first damage that a turret of this type on Spot1 deals to a vehicle in front of it.</summary>
    static float FirstHit(TypDzialka turret, TypPojazdu target)
    {
        // Level 2 with 1000 extra, so every turret type is offered and affordable.
        Play p = Level(2, 1000);
        Buy(p, "Spot1", turret);
        ZarzadzanieWrogiem v = Put(target, 100, 158);
        // Steps about 1/30 s at a time for at most 300 steps, about ten seconds, and stops as soon
        // as energia moves off 100. If nothing hits, the result is 0.
        for (int i = 0; i < 300 && v.energia == 100; i++) p.Run("wait 0.0333");
        return 100 - v.energia;
    }

    /// <summary>
    /// Shown needs all the objects to be found; Hidden needs none of them.
    /// </summary>
    static bool Shown(params string[] objects) => objects.All(Play.Shown);
    static bool Hidden(params string[] objects) => !objects.Any(Play.Shown);

    [Fact]
    public void BuyArmsOnTheFirstTapAndBuysOnTheSecond()
    {
        Play p = Level(0);
        p.Run("click Spot1");
        Assert.True(Shown("BuyCannon", "BuyRocket", "BuyLaserNA", "BuyTeslaNA", "BuyBeneath"));
        p.Run("click BuyRocket");
        // The first tap only fills in the stats, so the energy still reads the full 150.
        Assert.Equal("Power: 30.0", Play.Text("WeaponPower"));
        Assert.Equal("Fire rate: 0.3", Play.Text("WeaponFireRate"));
        Assert.Equal("150", Play.Text("Energy"));
        p.Run("click BuyRocket");
        // 150 - 100: the second tap pays for the rocket.
        Assert.Equal("50", Play.Text("Energy"));
        Assert.True(Hidden("BuyRocket", "WeaponInfo"));
        Assert.True(GameObject.Find("Spot1").GetComponent<Animation>().isPlaying);
        Assert.True(Play.Shown("Spot1 rakieta 1"));
        Transform pitch = GameObject.Find("Spot1 pitch").transform;
        // The new turret's pitch part points upward and is level again after the 2.5 s wait.
        Assert.True(pitch.forward.y > 0.9f);
        p.Run("wait 2.5");
        Assert.True(Mathf.Abs(pitch.forward.y) < 0.01f);
        // Short of money the button only shows the stats; not available cannot be pressed at all.
        p.Run("click Spot2");
        Assert.True(Shown("BuyCannon", "BuyRocketNoMoney"));
        // Two taps on a NoMoney button leave the energy at 50; no purchase happens.
        p.Run("click BuyRocketNoMoney", "click BuyRocketNoMoney");
        Assert.Equal("Power: 30.0", Play.Text("WeaponPower"));
        Assert.Equal(Color.white, GameObject.Find("WeaponPower").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Equal("50", Play.Text("Energy"));
        // NA buttons are not clickable, so Host reports that there is nothing to click.
        Assert.Contains("nothing to click: BuyLaserNA", p.Run("click BuyLaserNA"));
    }

    [Fact]
    public void BuyPanelOffersTurretsByLevelAndEnergy()
    {
        Level(1).Run("click Spot1");
        // Level 1 shows Tesla as too expensive and Laser as not available. Level 2 with 100 extra
        // makes Tesla affordable, while Laser is still short of money.
        Assert.True(Shown("BuyCannon", "BuyRocket", "BuyTeslaNoMoney", "BuyLaserNA"));
        Level(2, 100).Run("click Spot1");
        Assert.True(Shown("BuyCannon", "BuyRocket", "BuyTesla", "BuyLaserNoMoney"));
        Assert.True(Hidden("BuyTeslaNoMoney", "BuyLaserNA", "BuyTeslaNA"));
    }

    [Fact]
    public void EachTurretTypeFightsAndDestroyedVehiclesPay()
    {
        foreach (TypDzialka typ in new[] { TypDzialka.dzialko, TypDzialka.laser, TypDzialka.tesla, TypDzialka.rakieta })
        {
            Play p = Level(2, 1000);
            Buy(p, "Spot1", typ);
            int before = int.Parse(Play.Text("Energy"));
            // Energia 3 lets any type destroy the vehicle within the 8 s wait.
            ZarzadzanieWrogiem v = Put(TypPojazdu.zwykly, 92, 155, 3);
            p.Run("wait 8");
            // A destroyed Unity object compares equal to null through UnityEngine.Object's ==
            // operator.
            Assert.True(v == null, typ + " destroyed nothing");
            // Each destroyed vehicle adds 10 energy.
            Assert.Equal(before + 10, int.Parse(Play.Text("Energy")));
        }
    }

    [Fact]
    public void DamagePerHitAndTheForceFieldDivisors()
    {
        // Precision 3 compares to three decimal places. Against a force field, cannon damage is
        // divided by 5 and laser damage by 1.4.
        Assert.Equal(1f, FirstHit(TypDzialka.dzialko, TypPojazdu.zwykly), 3);
        Assert.Equal(1f / 5, FirstHit(TypDzialka.dzialko, TypPojazdu.zPolemSilowym), 3);
        Assert.Equal(5f, FirstHit(TypDzialka.laser, TypPojazdu.zwykly), 3);
        Assert.Equal(5f / 1.4f, FirstHit(TypDzialka.laser, TypPojazdu.zPolemSilowym), 3);
        // A tesla hit deals one frame's worth of its power.
        Assert.Equal(80f / 30, FirstHit(TypDzialka.tesla, TypPojazdu.zwykly), 2);
        // The same tesla frame damage, divided by 3 against a force field.
        Assert.Equal(80f / 3 / 30, FirstHit(TypDzialka.tesla, TypPojazdu.zPolemSilowym), 2);
    }

    [Fact]
    public void TeslaArcsFollowItsTargetAndRestWithoutOne()
    {
        Play p = Level(2, 1000);
        Buy(p, "Spot1", TypDzialka.tesla);
        ZarzadzanieWrogiem v = Put(TypPojazdu.zwykly, 100, 158, 1000);
        p.Run("wait 0.5");
        LineRenderer arc = GameObject.Find("Arc1").GetComponent<LineRenderer>();
        Vector3 end = arc.GetPosition(arc.positionCount - 1);
        // Six points while the arc has a target, the last of them within 3 units of the vehicle.
        Assert.Equal(6, arc.positionCount);
        Assert.True(Vector3.Distance(end, v.transform.position) < 3);
        Object.Destroy(v.gameObject);
        p.Run("wait 0.5");
        // With no target, the arc falls back to two points and Target rests at local (0, 0, 5).
        Assert.Equal(2, arc.positionCount);
        Assert.Equal(new Vector3(0, 0, 5), GameObject.Find("Target").transform.localPosition);
    }

    [Fact]
    public void LaserUncoversAPredator()
    {
        Play p = Level(2, 1000);
        ZarzadzanieWrogiem v = Put(TypPojazdu.predator, 100, 158);
        p.Run("wait 0.1");
        // A predator is drawn with the camouflage material until a laser hits it. After the hit
        // its type becomes zwykly and it uses the vehicle material.
        Assert.Equal("camouflage", v.transform.Find("Body").GetComponent<Renderer>().material.name);
        Buy(p, "Spot1", TypDzialka.laser);
        p.Run("wait 1");
        Assert.Equal(TypPojazdu.zwykly, v.typPojazdu);
        Assert.Equal("vehicle", v.transform.Find("Body").GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void RocketDealsFalloffDamageAroundItsTargetATenthToForceFields()
    {
        Play p = Level(0);
        // The rocket prefab is taken from the first rocket-launcher turret model that
        // ZnajdzIZniszcz holds, so no turret has to be bought.
        GameObject prefab = Object.FindObjectOfType<ZnajdzIZniszcz>().turretWyrzutniaRakiet[0].GetComponentInChildren<StrzalRakieta>().prefabRakiety;
        // Distances from the blast at (60, 100): centre 0, near 3, shielded 3, far 6.5.
        ZarzadzanieWrogiem centre = Put(TypPojazdu.zwykly, 60, 100), near = Put(TypPojazdu.zwykly, 63, 100),
            shielded = Put(TypPojazdu.zPolemSilowym, 60, 103), far = Put(TypPojazdu.zwykly, 66.5f, 100);
        p.Run("wait 0.1");
        LotRakiety rocket = Object.Instantiate(prefab, new Vector3(60, 0, 100), Quaternion.identity).GetComponent<LotRakiety>();
        // 30 matches the rocket power shown in the buy panel.
        rocket.NadajCel(centre.GetComponent<Collider>(), 30);
        // Traced by the asserts: the full 30 at the centre and 15 at 3 units. At 3 units the
        // shielded vehicle takes a tenth of 15, which is 1.5, and at 6.5 units there is no damage.
        rocket.Wybuch();
        Assert.Equal(70f, centre.energia, 3);
        Assert.Equal(85f, near.energia, 3);
        Assert.Equal(98.5f, shielded.energia, 3);
        Assert.Equal(100f, far.energia, 3);
    }

    [Fact]
    public void TurretPicksTheNearestAndPredatorsLast()
    {
        Play p = Level(0);
        Buy(p, "Spot1", TypDzialka.dzialko);
        // Near is about 5 units from the far one's spot and closer to the turret; only it may take
        // damage.
        ZarzadzanieWrogiem near = Put(TypPojazdu.zwykly, 92, 150), far = Put(TypPojazdu.zwykly, 100, 162);
        p.Run("wait 2");
        Assert.True(near.energia < 100 && far.energia == 100);

        p = Level(0);
        Buy(p, "Spot1", TypDzialka.dzialko);
        // The predator is closer, yet the plain vehicle is the one fired on, and the predator
        // stays untouched.
        ZarzadzanieWrogiem predator = Put(TypPojazdu.predator, 92, 150), plain = Put(TypPojazdu.zwykly, 100, 162);
        p.Run("wait 2");
        Assert.True(plain.energia < 100 && predator.energia == 100);
    }

    [Fact]
    public void TurretLetsGoOfATargetThatLeftRangeOrOutlivedASale()
    {
        // The target leaves range with no other in range; an enemy that comes later is fought.
        Play p = Level(0, 300);
        Buy(p, "Spot1", TypDzialka.dzialko);
        ZarzadzanieWrogiem gone = Put(TypPojazdu.zwykly, 92, 150, 1000);
        p.Run("wait 1");
        // Moves the target to x = 60, out of the turret's range, with no other vehicle left in
        // range.
        gone.transform.position = new Vector3(60, 0, 150);
        p.Run("wait 0.5");
        ZarzadzanieWrogiem later = Put(TypPojazdu.zwykly, 100, 162);
        p.Run("wait 2");
        Assert.True(later.energia < 100);

        // Sold while fighting, bought again once those enemies left: it fights the next one to come.
        p = Level(0, 300);
        Buy(p, "Spot1", TypDzialka.dzialko);
        ZarzadzanieWrogiem plain = Put(TypPojazdu.zwykly, 92, 150, 1000), predator = Put(TypPojazdu.predator, 93, 148, 1000);
        // Sells while both vehicles are in range; the double tap on Sell arms and then confirms.
        // The 4 s wait lets the turret model go before the rebuy.
        p.Run("wait 1", "click Spot1", "click Sell", "click Sell", "wait 4");
        plain.transform.position = new Vector3(60, 0, 150);
        predator.transform.position = new Vector3(60, 0, 140);
        Buy(p, "Spot1", TypDzialka.dzialko);
        later = Put(TypPojazdu.zwykly, 100, 162);
        p.Run("wait 2");
        Assert.True(later.energia < 100);
    }

    [Fact]
    public void UpgradeShowsTheGainsThenSwapsTheModelAndStopsAtLevelThree()
    {
        Play p = Level(0, 300);
        Buy(p, "Spot1", TypDzialka.dzialko);
        p.Run("click Spot1");
        // 50 to upgrade; selling returns 25, half of the 50 paid.
        Assert.Equal("50", Play.Text("Upgrade price"));
        Assert.Equal("25", Play.Text("Sell price"));
        Assert.Equal("Power: 1.0", Play.Text("WeaponPower"));
        p.Run("click Upgrade");
        // The first Upgrade tap shows the gains next to the current stats and charges nothing; the
        // energy is still 450 - 50.
        Assert.Equal("Power: 1.0 +0.5", Play.Text("WeaponPower"));
        Assert.Equal("Fire rate: 2.5 +1.6", Play.Text("WeaponFireRate"));
        Assert.Equal("400", Play.Text("Energy"));
        p.Run("click Upgrade", "wait 2.5");
        Assert.Equal("350", Play.Text("Energy"));
        Assert.True(GameObject.Find("Spot1").GetComponent<Animation>().isPlaying);
        p.Run("wait 4");
        // The model name's number rises with each upgrade, and the old model is removed.
        Assert.True(Play.Shown("Spot1 dzialko 2") && !Play.Shown("Spot1 dzialko 1"));
        // 350 - 100 - 150 leaves the 100 asserted at the end.
        foreach (int price in new[] { 100, 150 })
        {
            p.Run("click Spot1");
            Assert.Equal(price.ToString(), Play.Text("Upgrade price"));
            p.Run("click Upgrade", "click Upgrade", "wait 7");
        }
        p.Run("click Spot1");
        Assert.True(Play.Shown("Spot1 dzialko 4"));
        // After three upgrades the model is "dzialko 4"; no upgrade button is shown and Sell
        // remains.
        Assert.True(Hidden("Upgrade", "UpgradeNoMoney") && Shown("Sell"));
        Assert.Equal("100", Play.Text("Energy"));
    }

    [Fact]
    public void UpgradeShortOfMoneyOnlyShowsTheStats()
    {
        Play p = Level(0);
        Buy(p, "Spot1", TypDzialka.rakieta);
        p.Run("click Spot1");
        Assert.True(Shown("UpgradeNoMoney") && Hidden("Upgrade"));
        p.Run("click UpgradeNoMoney", "click UpgradeNoMoney", "wait 7");
        // The stats with the gain still show, but the energy and the level 1 model are unchanged.
        Assert.Equal("Power: 30.0 +5.0", Play.Text("WeaponPower"));
        Assert.Equal("50", Play.Text("Energy"));
        Assert.True(Play.Shown("Spot1 rakieta 1"));
    }

    [Fact]
    public void SellArmsThenPaysBackHalfOfAllPaidAndFreesTheSpot()
    {
        Play p = Level(0);
        Buy(p, "Spot1", TypDzialka.dzialko);
        p.Run("click Spot1", "click Upgrade", "click Upgrade", "wait 7", "click Spot1");
        // Half of the 100 paid: 50 for the cannon plus 50 for one upgrade.
        Assert.Equal("50", Play.Text("Sell price"));
        p.Run("click Sell");
        // The first Sell tap only arms; the second one pays back 50, from 50 to 100.
        Assert.Equal("50", Play.Text("Energy"));
        p.Run("click Sell");
        Assert.Equal("100", Play.Text("Energy"));
        p.Run("wait 4");
        Assert.False(Play.Shown("Spot1 dzialko 2"));
        p.Run("click Spot1");
        Assert.True(Shown("BuyCannon", "BuyRocket"));
    }

    [Fact]
    public void DefendedLevelIsWonAndTheTrainingDummyReportsItsFigures()
    {
        Play p = Level(1);
        // A short settle of 0.1 s, so both turrets are bought before the wave is started.
        Buy(p, "Spot1", TypDzialka.dzialko, 0.1f);
        Buy(p, "Spot2", TypDzialka.rakieta, 0.1f);
        p.Run("click StartWave");
        // Polls every half second for up to 60 s until ResultText appears.
        Assert.Equal("VICTORY", p.RunUntilResult(60));

        p = Level(0);
        Buy(p, "Spot3", TypDzialka.dzialko);
        // Spot3 on level 0 fires at the level's dummy; after 125 s its printed figures are checked
        // in the output that Play captured.
        string printed = p.Run("wait 125");
        Assert.Contains("tyle oddaje strzalow na sekunde 2.", printed);
        Assert.Contains("srednia sila strzalu 1", printed);
    }
}
