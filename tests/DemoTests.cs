using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The turret pack's Demo scene, driven through the example's commands.
public class DemoTests
{
    static Transform Find(string name) => GameObject.Find(name).transform;
    static Target Target(string name) => Find(name).GetComponent<Target>();
    static Transform[] Live(string prefab) =>
        Object.FindObjectsOfType<Transform>().Where(t => t.name == prefab + "(Clone)").ToArray();

    /// <summary>Turns the player onto the turret in one frame (Charalook: 100 degrees a second per
    /// unit of Mouse X) and takes it with E.</summary>
    static void Take(Play p, string turret)
    {
        Transform player = Find("Player"), t = Find(turret);
        Vector3 d = t.position - player.position;
        float yaw = (Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg - player.eulerAngles.y + 540) % 360 - 180;
        p.Run(FormattableString.Invariant($"turn {yaw * 0.3f} 0"), "wait 0.03", "turn 0 0", "key E");
        Assert.True(t.GetComponent<MouseRotate>().controlled);
    }

    static Play Take(string turret)
    {
        Play p = new Play("Demo");
        Take(p, turret);
        return p;
    }

    [Fact]
    public void PointingPromptsEnterTakesAndGivesBackKeysSwapWeapons()
    {
        Play p = new Play("Demo");
        p.Run("wait 0.1");
        Assert.Equal("", Play.Text("InfoEnter"));
        Assert.Equal("Press 1, 2, 3, or 4 to Select Weapons", Play.Text("WeaponPrompt"));
        p.Run("turn 1 0", "wait 0.1", "turn 0 0", "wait 0.1"); // 10 degrees right: the rifle turret
        Assert.Equal("Press E to Enter", Play.Text("InfoEnter"));

        MouseRotate rifle = Find("RifleTurret").GetComponent<MouseRotate>();
        p.Run("key E", "wait 0.1");
        Assert.True(rifle.controlled);
        Assert.Same(rifle.place, Find("Player").parent);
        Assert.Equal("", Play.Text("InfoEnter"));
        Assert.Equal("", Play.Text("WeaponPrompt"));
        p.Run("key Alpha2");
        Assert.True(Play.Shown("AutoRifle") && !Play.Shown("Rifle"));
        p.Run("key Alpha1");
        Assert.True(Play.Shown("Rifle") && !Play.Shown("AutoRifle"));

        p.Run("key E", "wait 0.1");
        Assert.False(rifle.controlled);
        Assert.Null(Find("Player").parent);
        Assert.Equal("Press E to Enter", Play.Text("InfoEnter"));
        Assert.Equal("Press 1, 2, 3, or 4 to Select Weapons", Play.Text("WeaponPrompt"));
    }

    [Fact]
    public void TakenTurretTurnsAndTiltsWithinLimitsOthersStayRadarSpins()
    {
        Play p = Take("HeavyTurret");
        Transform[] turning = Object.FindObjectsOfType<MouseRotate>().Select(m => m.transform)
            .Concat(new[] { Find("MouseTurret"), Find("Radar") }).ToArray();
        Quaternion[] before = turning.Select(t => t.rotation).ToArray();
        p.Run("turn 1 0", "wait 0.6", "turn 0 0");
        for (int i = 0; i < turning.Length; i++)
        {
            // 50 degrees a second for the taken turret and for the one the mouse steers; 90 for the radar.
            string n = turning[i].name;
            float expected = n == "HeavyTurret" || n == "MouseTurret" ? 30 : n == "Radar" ? 54 : 0;
            Assert.Equal(expected, Quaternion.Angle(before[i], turning[i].rotation), 1);
        }

        Transform seat = Find("HeavyTurret").Find("Position");
        p.Run("turn 0 1", "wait 1");
        Assert.Equal(350, seat.localEulerAngles.x, 1); // LookOnly: up to 10 degrees up
        p.Run("turn 0 -1", "wait 1", "turn 0 0");
        Assert.Equal(30, seat.localEulerAngles.x, 1); // and 30 down
    }

    [Fact]
    public void HeldButtonFiresTheTakenTurretsWeaponsAsTheirScriptsSay()
    {
        Play p = new Play("Demo");
        p.Run("mouse down", "wait 0.5", "mouse up");
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)"));

        // The semi-automatic rifle fires once a press, the full-automatic one while held.
        Take(p, "RifleTurret");
        p.Run("mouse down", "wait 0.4");
        Assert.Single(Live("RifleRound"));
        p.Run("mouse up", "wait 0.5", "key Alpha2", "mouse down", "wait 0.4", "mouse up");
        Assert.True(Live("RifleRound").Length >= 3);

        // The minigun fires only once spun up (0.27 s); the gun beside it at once.
        p.Run("key E");
        Take(p, "GunTurret");
        p.Run("mouse down", "wait 0.2");
        Assert.NotEmpty(Live("GunRound"));
        Assert.Empty(Live("MiniGunRound"));
        p.Run("wait 0.2");
        Assert.NotEmpty(Live("MiniGunRound"));

        // The heavy cannon and missile fire at once, then wait out their 2 s.
        p.Run("mouse up", "key E");
        Take(p, "HeavyTurret");
        p.Run("mouse down", "wait 0.3");
        Assert.Single(Live("HeavyRound"));
        Assert.Single(Live("HeavyMissile"));
        p.Run("wait 1.5");
        Assert.Empty(Live("HeavyRound"));
        p.Run("wait 0.4");
        Assert.Single(Live("HeavyRound"));
    }

    [Fact]
    public void RoundsFlyHitAndBurstOrExpireMissilesHomeOnTheAirTarget()
    {
        // Every turret's rounds reach the ground target ahead and hurt it.
        new Play("Demo");
        foreach (string turret in Object.FindObjectsOfType<MouseRotate>().Select(m => m.name).ToArray())
        {
            Take(turret).Run("mouse down", "wait 0.3", "mouse up", "wait 2");
            Assert.True(Target("GroundTarget").health < 100, turret);
        }

        // Tilted 10 degrees up, the missiles pass the air target's zone and home on it.
        Play p = Take("MissileTurret");
        p.Run("turn 0 1", "wait 0.1", "turn 0 0", "mouse down", "wait 0.03", "mouse up", "wait 1.1");
        MissleMove[] missiles = Object.FindObjectsOfType<MissleMove>();
        Assert.Equal(3, missiles.Length);
        Assert.All(missiles, m => Assert.True(m.homingmode && m.target.name == "HomingZone"));
        p.Run("wait 0.4");
        Assert.Empty(Object.FindObjectsOfType<MissleMove>());
        Assert.True(Target("AirTarget").airhealth < 100);

        // Turned round, they fly on past everything and are gone after 5 s.
        p.Run("turn 1 0", "wait 3.6", "turn 0 0", "mouse down", "wait 0.03", "mouse up", "wait 4.5");
        missiles = Object.FindObjectsOfType<MissleMove>();
        Assert.Equal(3, missiles.Length);
        Assert.All(missiles, m => Assert.True(!m.homingmode && m.transform.position.z < -100));
        p.Run("wait 0.6");
        Assert.Empty(Object.FindObjectsOfType<MissleMove>());

        // Their homing target destroyed on the way, they fly on straight, into the target's body.
        p = Take("MissileTurret");
        p.Run("turn 0 1", "wait 0.1", "turn 0 0", "mouse down", "wait 0.03", "mouse up", "wait 1.1");
        Object.Destroy(Find("HomingZone").gameObject);
        Assert.DoesNotContain("[Exception]", p.Run("wait 0.2"));
        Assert.Empty(Object.FindObjectsOfType<MissleMove>());
    }

    [Fact]
    public void TargetHealthDropsWithHitsExplodesAtZeroAndComesBack()
    {
        Play p = Take("HeavyTurret");
        p.Run("mouse down", "wait 0.03", "mouse up", "wait 0.8");
        int health = int.Parse(Play.Text("GroundTargetHealth").Substring("Health: ".Length));
        Assert.InRange(health, 100 - 5 - 54, 100 - 3 - 35); // heavy round and its AOEHCannon burst
        p.Run("wait 0.6"); // then the heavy missile's AOEHMissile burst
        Assert.True(Target("GroundTarget").health <= 0);
        Assert.False(Play.Shown("GroundTargetBody"));
        Assert.Single(Live("Explosion"));
        string printed = p.Run("wait 5", "look");
        Assert.Contains("text GroundTargetHealth: \"Health: 100\"", printed);
        Assert.True(Play.Shown("GroundTargetBody"));
    }

    [Fact]
    public void PairedWeaponsTakeTurnsThroughLookDouble()
    {
        // Each cannon hands the turn (number) to the other for attackspeed (firetime); each disruptor,
        // which hands nothing over, fires with the cannon of its side.
        Play p = Take("CannonTurret");
        LookDouble mount = Find("CannonTurret").Find("Position").GetComponent<LookDouble>();
        HashSet<Transform> seen = new HashSet<Transform>();
        List<(int frame, string shot)> shots = new List<(int, string)>();
        p.Run("mouse down");
        for (int frame = 0; frame < 40; frame++)
        {
            p.Run("wait 0.03");
            foreach (Transform r in Live("CannonRound").Concat(Live("Shockwave")).Where(seen.Add))
            {
                float side = Vector3.Dot(r.position - mount.transform.position, mount.transform.right);
                shots.Add((frame, r.name.Replace("(Clone)", "") + (side < 0 ? " 0" : " 1")));
            }
            if (frame == 0)
            {
                Assert.Equal(1, mount.number);
                Assert.Equal(mount.attackspeed, mount.firetime);
            }
        }
        Assert.Equal(new[] { "CannonRound 0", "Shockwave 0", "CannonRound 1", "Shockwave 1", "CannonRound 0", "Shockwave 0" },
            shots.Select(s => s.shot));
        for (int i = 0; i < shots.Count; i += 2)
        {
            Assert.Equal(shots[i].frame, shots[i + 1].frame);
            // attackspeed 0.5 s is 15 frames; the countdown reaches 0 on the 15th or 16th.
            if (i > 0) Assert.InRange(shots[i].frame - shots[i - 2].frame, 15, 16);
        }
    }

    [Fact]
    public void DamageByTagOnGroundAndAirTargets()
    {
        Play p = new Play("Demo");
        p.Run("wait 0.03");
        (string tag, bool area, int groundMin, int groundMax, int airMin, int airMax)[] table =
        {
            ("Bullet", false, 3, 5, 3, 5), ("FlakProj", false, 1, 1, 1, 1), ("Missile", false, 0, 0, 0, 0),
            ("AOELCannon", true, 10, 14, 10, 14), ("AOEHCannon", true, 35, 54, 35, 54),
            ("AOEMissile", true, 20, 44, 20, 44), ("AOEHMissile", true, 100, 139, 100, 139),
            ("AOEPlasma", true, 30, 49, 30, 49), ("ShockWave", true, 15, 24, 15, 24), ("AOEFlak", true, 1, 1, 5, 9),
        };
        foreach (Target t in new[] { Target("GroundTarget"), Target("AirTarget") })
            foreach (var row in table)
            {
                t.health = t.airhealth = 1000;
                GameObject hit = new GameObject(row.tag) { tag = row.tag };
                hit.transform.position = t.tgt.position;
                hit.AddComponent<BoxCollider>().isTrigger = row.area;
                if (!row.area) hit.AddComponent<Rigidbody>();
                p.Run("wait 0.03");
                Object.Destroy(hit);
                p.Run("wait 0.03");
                int dealt = 1000 - (t.airmode ? t.airhealth : t.health);
                Assert.InRange(dealt, t.airmode ? row.airMin : row.groundMin, t.airmode ? row.airMax : row.groundMax);
            }
    }

    [Fact]
    public void DeadTargetExplodesOnceAndComesBackWithItsPoolFullAfter5Seconds()
    {
        Play p = new Play("Demo");
        p.Run("wait 0.03");
        Target air = Target("AirTarget");
        air.airhealth = 0;
        p.Run("wait 1");
        Assert.Single(Live("Explosion"));
        Assert.False(air.tgt.gameObject.activeSelf);
        Assert.Equal(100, air.health); // an air target's ground pool plays no part
        p.Run("wait 3.8");
        Assert.False(air.tgt.gameObject.activeSelf);
        p.Run("wait 0.3");
        Assert.True(air.tgt.gameObject.activeSelf);
        Assert.Equal(100, air.airhealth);
        Assert.Equal("Health: 100", Play.Text("AirTargetHealth"));
    }
}
