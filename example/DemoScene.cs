// The turret pack's Demo scene: the player stands behind a row of eight turrets that together hold
// every weapon script of the pack, all aimed at a ground target with an air target above it.
// Built from the pack's own components, wired the way its scene file would wire them.
using System;
using UnityEngine;

public static partial class Scenes
{
    // The ground target 40 m ahead; the air target 6.5 m above it, 10 degrees up from the turrets.
    static readonly Vector3 groundTargetAt = new Vector3(0, 1.5f, 40), airTargetAt = new Vector3(0, 8, 40);

    /// <summary>The turrets stand at z = 3, each at this yaw (degrees) from the player's start
    /// (facing +z), so that turning the player by that much points it at the turret.</summary>
    static readonly (string name, float yaw)[] DemoTurrets =
    {
        ("ShredderTurret", -70), ("PlasmaTurret", -50), ("MissileTurret", -30), ("HeavyTurret", -10),
        ("RifleTurret", 10), ("GunTurret", 30), ("CannonTurret", 50), ("AATurret", 70),
    };

    static void BuildDemo()
    {
        AudioClip blankSound = new AudioClip();
        GameObject player = Build.MainCamera(new Vector3(0, 1.5f, 0), Quaternion.identity, "Player").gameObject;
        player.AddComponent<Charalook>();
        Transform canvas = Build.Obj("Canvas").transform;
        Build.Text("InfoEnter", canvas).gameObject.AddComponent<InfoEnter>();
        Build.Text("WeaponPrompt", canvas).gameObject.AddComponent<UIShow>().players = player;

        GameObject explosion = Effect("Explosion", 1);
        DemoTarget("GroundTarget", groundTargetAt, false, explosion, canvas);
        DemoTarget("AirTarget", airTargetAt, true, explosion, canvas);

        GameObject spark = Puff("Spark", 1.5f), flash = Puff("Flash", 1.5f), smoke = Puff("Smoke", 3);
        GameObject shell = Shell("Shell", false), shellLeft = Shell("ShellLeft", true);
        GameObject flak = FlakRound(blankSound);
        Transform[] seats = new Transform[DemoTurrets.Length];
        for (int i = 0; i < seats.Length; i++) seats[i] = DemoTurret(DemoTurrets[i].name, DemoTurrets[i].yaw);

        // Shredder: the pair hands the turn over itself.
        LookDouble mount = seats[0].gameObject.AddComponent<LookDouble>();
        mount.attackspeed = 0.2f;
        GameObject shred = Body("ShredderRound", "Bullet", 1, 0.2f);
        shred.AddComponent<PociskNaped>().silaNapedowa = 1500;
        Pair<DBShredder>(mount, "Shredder", "ShredderShoot", 0, (w, n) =>
        {
            w.shootnumber = n; w.bullet = shred; w.flash = flash; w.shell = shell; w.shell2 = shellLeft; w.shootsound = blankSound;
        });

        mount = seats[1].gameObject.AddComponent<LookDouble>();
        mount.attackspeed = 0.6f;
        GameObject plasma = Body("PlasmaBall", "Untagged", 1, 0.5f);
        PlasmaMove pm = plasma.AddComponent<PlasmaMove>();
        pm.projectilespeed = 30;
        pm.stability = 3;
        pm.prefab = Blast("AOEPlasma");
        Pair<DBPlasmaCannon>(mount, "Plasma", "PlasmaShoot", 0, (w, n) =>
        {
            w.shootnumber = n; w.projectile = plasma; w.smoker = smoke; w.shootsound = blankSound;
        });

        // Missiles: the basic launchers never hand the turn over, so each fires with the cluster
        // launcher of its side, which does (it comes after them in the frame).
        mount = seats[2].gameObject.AddComponent<LookDouble>();
        mount.attackspeed = 0.8f;
        GameObject missile = Missile("Missile", Blast("AOEMissile"));
        Pair<DBMissileBasic>(mount, "BasicLauncher", "BasicMissileShoot", -0.3f, (w, n) =>
        {
            w.shootnumber = n; w.missile = missile; w.smokemiss = smoke; w.shootsound = blankSound;
        });
        Pair<DBClusterMissile>(mount, "ClusterLauncher", "ClusterShoot", 0.2f, (w, n) =>
        {
            w.shootnumber = n; w.missile = missile; w.smokemiss = smoke; w.shootsound = blankSound;
        });

        Tilt(seats[3]);
        HeavyCannon hc = Weapon<HeavyCannon>("HeavyCannon", seats[3], new Vector3(-0.4f, 0, 0.3f), "HvyCannonShoot");
        hc.bullet = Round("HeavyRound", Blast("AOEHCannon"));
        hc.flash = flash; hc.shell = shell; hc.hvycashoot = blankSound; hc.firespeed = 2;
        HvyMissileShoot hm = Weapon<HvyMissileShoot>("MissileLauncher", seats[3], new Vector3(0.4f, 0, 0.3f), "HvyMissileShoot");
        hm.prefab = Missile("HeavyMissile", Blast("AOEHMissile"));
        hm.flash = smoke; hm.launch = blankSound; hm.firespeed = 2;

        // The rifle turret's Switcher swaps its semi-automatic and full-automatic rifles.
        Tilt(seats[4]);
        GameObject rifleRound = Round("RifleRound", spark);
        GunLook[] rifles = new GunLook[2];
        for (int n = 0; n < 2; n++)
        {
            rifles[n] = Weapon<GunLook>(n == 0 ? "Rifle" : "AutoRifle", seats[4], new Vector3(0, 0, 0.3f), "Shoot");
            rifles[n].fullauto = n == 1;
            rifles[n].bullet = rifleRound; rifles[n].flash = flash; rifles[n].shell = shell;
        }
        rifles[1].gameObject.SetActive(false);
        seats[4].parent.gameObject.AddComponent<Switcher>().weapons = new[] { rifles[0].transform, rifles[1].transform };

        Tilt(seats[5]);
        GunShoot gun = Weapon<GunShoot>("Gun", seats[5], new Vector3(-0.4f, 0, 0.3f), "AutoShoot");
        gun.bullet = Round("GunRound", spark); gun.flash = flash; gun.shell = shell;
        MiniGun mg = Weapon<MiniGun>("MiniGun", seats[5], new Vector3(0.4f, 0, 0.3f), "Spinup", "Spinning", "Spindown");
        mg.bullet = Round("MiniGunRound", spark); mg.flash = flash; mg.shell = shell; mg.firespeed = 0.1f;
        mg.minispinup = mg.minishoot = mg.miniemptyspin = mg.minispindown = blankSound;

        // Cannons: each disruptor fires with the cannon of its side, which hands the turn over.
        mount = seats[6].gameObject.AddComponent<LookDouble>();
        mount.attackspeed = 0.5f;
        GameObject wave = Prefab("Shockwave", "ShockWave", new Vector3(2, 1, 0.8f), true);
        wave.AddComponent<ShockwaveProj>().projectilespeed = -20; // it travels along its -z, the muzzle's way
        Pair<DBDisruptor>(mount, "Disruptor", "DisruptorShoot", -0.3f, (w, n) =>
        {
            w.shootnumber = n; w.bullet = wave; w.flash = flash; w.disshoot = blankSound;
        });
        GameObject cannonRound = Round("CannonRound", Blast("AOELCannon"));
        Pair<DBCannonShoot>(mount, "Cannon", "CannonShoot", 0.2f, (w, n) =>
        {
            w.shootnumber = n; w.bullet = cannonRound; w.flash = flash; w.shell = shell; w.cashoot = blankSound;
        });

        // Anti-air: auto guns on the seat, flak cannons on a second mount (the double-barrel ones
        // fire with the AA flak cannon of their side); everything tilts up to 60 degrees. The auto
        // guns fire flak too: a flak round bursts on any other round it touches.
        GameObject aa = seats[7].parent.gameObject;
        LookDouble guns = seats[7].gameObject.AddComponent<LookDouble>();
        guns.attackspeed = 0.15f;
        guns.minY = -60;
        Pair<AAAutoGun>(guns, "AutoGun", "Shoot", 0, (w, n) =>
        {
            w.shootnumber = n; w.rideobject = aa; w.bullet = flak; w.flash = flash; w.shell = shell; w.shoots = blankSound;
        });
        LookDouble flakMount = Build.Obj("FlakMount", aa.transform, new Vector3(0, 0.9f, 0)).AddComponent<LookDouble>();
        flakMount.attackspeed = 0.5f;
        flakMount.minY = -60;
        Pair<DBFlakCannon>(flakMount, "DoubleFlak", "FlakShoot", -0.3f, (w, n) =>
        {
            w.shootnumber = n; w.bullet = flak; w.flash = flash; w.shell = shell; w.flakshoot = blankSound;
        });
        Pair<AAFlakCannon>(flakMount, "FlakCannon", "FlakShoot", 0.2f, (w, n) =>
        {
            w.shootnumber = n; w.rideobject = aa; w.bullet = flak; w.flash = flash; w.shell = shell; w.shootsound = blankSound;
        });
        Build.Add<AutoRotate>("Radar", aa.transform, new Vector3(0, 2.4f, -0.3f)).speed = 90;

        // A turret steered straight by the mouse (its controlled set in the scene), behind the player.
        GameObject mouseTurret = Build.Obj("MouseTurret", null, new Vector3(0, 0, -3));
        mouseTurret.tag = "Turret";
        mouseTurret.AddComponent<BoxCollider>().size = new Vector3(0.9f, 2, 0.9f);
        TurretMouseRotate tmr = mouseTurret.AddComponent<TurretMouseRotate>();
        tmr.speed = 50;
        tmr.controlled = true;
    }

    /// <summary>A turret (tagged, with its MouseRotate and a box for the player's ray) facing the
    /// ground target; returns its seat "Position", where the player sits and the weapons hang.</summary>
    static Transform DemoTurret(string name, float yaw)
    {
        Vector3 at = new Vector3(3 * (float)Math.Tan(yaw * Mathf.Deg2Rad), 0, 3);
        GameObject t = Build.Obj(name, null, at);
        t.tag = "Turret";
        t.transform.rotation = Quaternion.LookRotation(new Vector3(groundTargetAt.x - at.x, 0, groundTargetAt.z - at.z));
        BoxCollider box = t.AddComponent<BoxCollider>();
        box.center = Vector3.up;
        box.size = new Vector3(0.9f, 2, 0.9f);
        t.AddComponent<MouseRotate>().speed = 50;
        return Build.Obj("Position", t.transform, new Vector3(0, 1.5f, 0)).transform;
    }

    static void Tilt(Transform seat) => seat.gameObject.AddComponent<LookOnly>().rideobject = seat.parent.gameObject;

    /// <summary>A weapon with its clips (each 0.3 s long; "Spinning" loops) and its AudioSource.</summary>
    static T Weapon<T>(string name, Transform parent, Vector3 at, params string[] clips) where T : MonoBehaviour
    {
        GameObject g = Build.Obj(name, parent, at);
        Animation anim = g.AddComponent<Animation>();
        foreach (string c in clips)
        {
            AnimationClip clip = Build.Clip(0.3f);
            if (c == "Spinning") clip.wrapMode = WrapMode.Loop;
            anim.AddClip(clip, c);
        }
        g.AddComponent<AudioSource>();
        return g.AddComponent<T>();
    }

    /// <summary>Two weapons on a LookDouble mount: shootnumber 0 on the left, 1 on the right.</summary>
    static void Pair<T>(LookDouble mount, string name, string clip, float y, Action<T, int> setup) where T : MonoBehaviour
    {
        for (int n = 0; n < 2; n++)
            setup(Weapon<T>(name + n, mount.transform, new Vector3(n == 0 ? -0.5f : 0.5f, y, 0.3f), clip), n);
    }

    static void DemoTarget(string name, Vector3 at, bool air, GameObject explosion, Transform canvas)
    {
        Target t = Build.Add<Target>(name, null, at);
        t.enemyhealth = 100;
        t.airmode = air;
        t.eexploder = explosion;
        GameObject body = Build.Obj(name + "Body", t.transform);
        body.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
        // Kinematic, so that the area triggers (which have none) reach it.
        body.AddComponent<Rigidbody>().isKinematic = true;
        if (air)
        {
            body.tag = "Airnemy";
            body.AddComponent<TGTAirself>();
            // A missile flying through this zone homes on the target; it deals no damage itself.
            GameObject zone = Build.Obj("HomingZone", body.transform);
            zone.tag = "Airnemy";
            BoxCollider z = zone.AddComponent<BoxCollider>();
            z.size = new Vector3(10, 5, 10);
            z.isTrigger = true;
        }
        else body.AddComponent<TGTself>();
        t.tgt = body.transform;
        TargetHealthDis hd = Build.Text(name + "Health", canvas).gameObject.AddComponent<TargetHealthDis>();
        hd.targethol = t.transform;
        hd.airtgt = air;
    }

    static GameObject Prefab(string name, string tag, Vector3 box, bool trigger)
    {
        GameObject g = StandIn.Prefab(name);
        g.tag = tag;
        BoxCollider c = g.AddComponent<BoxCollider>();
        c.size = box;
        c.isTrigger = trigger;
        return g;
    }

    /// <summary>A solid round with a Rigidbody, small enough and slow enough not to pass through a target
    /// between two frames.</summary>
    static GameObject Body(string name, string tag, float mass, float size = 0.3f)
    {
        GameObject g = Prefab(name, tag, Vector3.one * size, false);
        g.AddComponent<Rigidbody>().mass = mass;
        return g;
    }

    /// <summary>A Projectile: its push of 6000 gives 60 m/s at mass 2 (2 m a frame).</summary>
    static GameObject Round(string name, GameObject burst)
    {
        GameObject g = Body(name, "Bullet", 2);
        g.AddComponent<Projectile>().explo = burst;
        return g;
    }

    /// <summary>A missile: 30 m/s (1 m a frame), a third of that once homing, wobbling up to 10 degrees a
    /// second about each axis.</summary>
    static GameObject Missile(string name, GameObject burst)
    {
        GameObject g = Body(name, "Missile", 1);
        MissleMove m = g.AddComponent<MissleMove>();
        m.misslespeed = 30;
        m.minturn = -10;
        m.maxturn = 10;
        m.speed = 3;
        m.prefab = burst;
        return g;
    }

    /// <summary>A flak round: 20000 at mass 10 is 40 m/s, with up to 1 m/s of spread.</summary>
    static GameObject FlakRound(AudioClip sound)
    {
        GameObject g = Body("FlakRound", "FlakProj", 10);
        Flak f = g.AddComponent<Flak>();
        f.bulletspeed = 20000;
        f.prefab = Blast("AOEFlak");
        f.prefab.AddComponent<AudioSource>();
        FlakRandomSound s = f.prefab.AddComponent<FlakRandomSound>();
        s.flak1 = s.flak2 = s.flak3 = sound;
        return g;
    }

    /// <summary>An area burst: a trigger, named and tagged as the targets compare, growing 1 m a frame
    /// for its 0.1 s.</summary>
    static GameObject Blast(string tag)
    {
        GameObject g = Prefab(tag, tag, Vector3.one, true);
        g.AddComponent<Expanduh>().AOETime = 0.1f;
        return g;
    }

    /// <summary>A flash or smoke puff growing 0.1 a frame up to scale, then gone.</summary>
    static GameObject Puff(string name, float scale)
    {
        GameObject g = StandIn.Prefab(name);
        ScaleEF s = g.AddComponent<ScaleEF>();
        s.scale = scale;
        s.speed = 0.1f;
        return g;
    }

    static GameObject Shell(string name, bool reversed)
    {
        GameObject g = StandIn.Prefab(name);
        g.AddComponent<Rigidbody>().mass = 50;
        g.AddComponent<ShellMove>().reversed = reversed;
        return g;
    }
}
