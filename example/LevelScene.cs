// The level scenes Level_0, Level_1 and Level_2: one builder, differing only in their waves.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Layer index given to every vehicle, the training dummy included; the rocket, spots and
    /// barrels turn it into a mask with 1 &lt;&lt; EnemyLayer (8 gives 256), so changing it here
    /// keeps the layer and all those masks in step.
    /// </summary>
    public const int EnemyLayer = 8;

    // Per level, per wave: the batches, each sent down one of the two paths by its own RobWave.
    // Level_0 has fewer vehicles than the 20 lives, so it is won without turrets; the others have more.
    static readonly (int path, TypPojazdu typ, int ile)[][][] levelWaves =
    {
        new[] { new[] { (0, TypPojazdu.zwykly, 3) },
                new[] { (0, TypPojazdu.zwykly, 2), (1, TypPojazdu.zPolemSilowym, 1), (1, TypPojazdu.predator, 1) } },
        new[] { new[] { (0, TypPojazdu.zwykly, 6), (1, TypPojazdu.zwykly, 6) },
                new[] { (0, TypPojazdu.zPolemSilowym, 5), (1, TypPojazdu.predator, 5) } },
        new[] { new[] { (0, TypPojazdu.zwykly, 8), (1, TypPojazdu.zPolemSilowym, 4) },
                new[] { (0, TypPojazdu.predator, 4), (1, TypPojazdu.zwykly, 8) } },
    };

    /// <summary>
    /// One start and one end per path, indexed by the path number (0 or 1) in levelWaves: the paths
    /// run along z = 160 and z = 140 from x = 60 to x = 140.
    /// </summary>
    static readonly Vector3[] pathStart = { new Vector3(60, 0, 160), new Vector3(60, 0, 140) };
    static readonly Vector3[] pathEnd = { new Vector3(140, 0, 160), new Vector3(140, 0, 140) };

    /// <summary>
    /// Registers one builder per entry of levelWaves under the names Level_0, Level_1 and Level_2,
    /// so adding a level to the table adds a scene.
    /// </summary>
    static void RegisterLevels()
    {
        for (int n = 0; n < levelWaves.Length; n++)
        {
            // A copy made inside the loop, so each lambda keeps its own number; capturing n itself
            // would hand every builder the final value 3, which lies past the end of levelWaves.
            int nr = n;
            StandIn.RegisterScene("Level_" + n, () => BuildLevel(nr));
        }
    }

    /// <summary>
    /// Builds the camera, HUD, result screen, shop, waves and turret spots of level nr. The order
    /// matters: psp must exist before BuildShop and ug.psp take it, and BuildShop must run before
    /// BuildSpots, which reads the table it puts on the energy object.
    /// </summary>
    static void BuildLevel(int nr)
    {
        // The start pose is kept as its own object: the camera copies its position and rotation,
        // and PrzesuwanieEkranu also keeps a reference to it. It sits 30 m up, pitched 50 degrees
        // down, looking along +z over the paths.
        Transform startPose = Build.Obj("CameraStart", null, new Vector3(100, 30, 130)).transform;
        startPose.rotation = Quaternion.Euler(50, 0, 0);
        Camera cam = Build.MainCamera(startPose.position, startPose.rotation);
        PrzesuwanieEkranu pe = cam.gameObject.AddComponent<PrzesuwanieEkranu>();
        pe.ustawKamere = startPose;
        pe.c = cam;
        pe.speed = 0.05f;

        Transform canvas = Build.Obj("Canvas").transform;
        GameObject hud = Build.Obj("HUD", canvas);
        Transform h = hud.transform;

        UstawieniaGry ug = Build.Add<UstawieniaGry>("UstawieniaGry");
        // True only for the last entry of levelWaves, nr == 2 with three levels.
        ug.czyOstatniaMisja = nr == levelWaves.Length - 1;
        ug.textWave = Build.Text("WaveCounter", h);
        ug.textZycie = Build.Text("Lives", h);
        // The wave alert panel starts shown and carries the AudioSource, with the alert text as
        // its child.
        ug.imageAlertZgas = Build.Panel("WaveAlert", h, true);
        ug.imageAlertZgas.AddComponent<AudioSource>();
        ug.nextWave = Build.Text("WaveAlertText", ug.imageAlertZgas.transform);
        // Two arrows, one per path, with index i matching the path number; each is a hidden panel
        // with a skull image inside it.
        ug.strzalka = new GameObject[2];
        ug.strzalkaCzaszka = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            ug.strzalka[i] = Build.Panel("Arrow" + (i + 1), h, false);
            ug.strzalkaCzaszka[i] = Build.Image("Arrow" + (i + 1) + " skull", ug.strzalka[i].transform).transform;
        }

        CzasStartStop css = Build.Add<CzasStartStop>("CzasStartStop");
        Build.Button("Pause", h, css.CzasStop, "||");
        Build.Button("Resume", h, css.CzasStart, ">");
        Build.Button("Faster", h, css.Przyspiesz, ">>");
        Build.Button("Normal", h, css.Zwolnij, "x1");
        GameObject options = Build.Panel("OptionsPanel", canvas, false);
        // The lambdas call the CzasStartStop method before showing or hiding the panel; the panel
        // starts hidden.
        Build.Button("Options", h, () => { css.CzasStopDlaOpcji(); options.SetActive(true); }, "OPTIONS");
        Build.Button("OptionsClose", options.transform, () => { css.CzasStartDlaOpcji(); options.SetActive(false); }, "X");

        LadujScene laduj = Build.Add<LadujScene>("LadujScene");
        // The loading panel starts shown, unlike the other panels made here.
        laduj.panelLoading = Build.Panel("LoadingPanel", canvas, true);
        laduj.textLoading = Build.Text("LoadingText", laduj.panelLoading.transform);

        PokazSukcesPorazka psp = Build.Add<PokazSukcesPorazka>("PokazSukcesPorazka");
        psp.gameObject.AddComponent<AudioSource>();
        psp.przegrana = Build.Add<AudioSource>("FailSound", psp.transform);
        psp.wygrana = Build.Add<AudioSource>("VictorySound", psp.transform);
        psp.css = css;
        GameObject result = Build.Panel("ResultPanel", canvas, false);
        // On a result, the HUD is in the list to switch off and the hidden result panel in the
        // list to switch on.
        psp.wylaczTeObiekty = new[] { hud };
        psp.wlaczTeObiekty = new[] { result };
        psp.t = Build.Text("ResultText", result.transform);
        // The victory, failure and star images exist from the start but are disabled, so nothing
        // is drawn until PokazSukcesPorazka enables them.
        psp.zwyciestwo = Build.Image("VictoryImage", result.transform, false);
        psp.kleska = Build.Image("FailImage", result.transform, false);
        // Three stars, each an on image and an off image with the same index, named star1 to
        // star3.
        psp.gwiazkiON = new Image[3];
        psp.gwiazkiOFF = new Image[3];
        for (int s = 0; s < 3; s++)
        {
            psp.gwiazkiON[s] = Build.Image($"Result star{s + 1} on", result.transform, false);
            psp.gwiazkiOFF[s] = Build.Image($"Result star{s + 1} off", result.transform, false);
        }
        psp.buttonNextLevel = Build.Button("NextLevel", result.transform, laduj.NextLevel, "NEXT LEVEL").gameObject;
        Build.Button("Retry", result.transform, laduj.ZaladujScenePonownie, "RETRY");
        Build.Button("MenuButton", result.transform, laduj.LadujMenu, "MENU");
        // Wired only now, after psp has all its fields.
        ug.psp = psp;

        // BuildShop puts the TabelaParametrow on the same object as the IleMamGolda it returns,
        // which is how BuildSpots finds it later.
        IleMamGolda img = BuildShop(h, canvas, psp, ug);
        ug.img = img;

        // Made by hand rather than with Build.Button, so it has no label. Its two listeners run in
        // the order added: the wave is started first, then the button hides itself.
        GameObject start = Build.Obj("StartWave", h);
        start.AddComponent<Image>();
        start.AddComponent<MruganieStart>();
        Button startButton = start.AddComponent<Button>();
        startButton.onClick.AddListener(ug.PuszczamyWave);
        startButton.onClick.AddListener(() => start.SetActive(false));
        Text fps = Build.Text("FPS", h);
        fps.color = Color.green;
        fps.gameObject.AddComponent<FPS>();
        Build.Add<AnalitykaUnity>("AnalitykaUnity");

        // The camera is passed on for the CzyMnieWidac on the path end.
        BuildWaves(nr, cam);
        BuildSpots(img);
    }

    /// <summary>The energy counter with the buy, upgrade, weapon-info and advert panels it drives.</summary>
    static IleMamGolda BuildShop(Transform h, Transform canvas, PokazSukcesPorazka psp, UstawieniaGry ug)
    {
        // Text, IleMamGolda, TabelaParametrow and GoldZaReklame all sit on this one object, so
        // each can be reached from the others with GetComponent.
        GameObject energy = Build.Obj("Energy", h);
        energy.AddComponent<Text>();
        IleMamGolda img = energy.AddComponent<IleMamGolda>();
        TabelaParametrow tp = energy.AddComponent<TabelaParametrow>();
        GoldZaReklame gzr = energy.AddComponent<GoldZaReklame>();
        img.sukcesPorazka = psp;
        img.ug = ug;

        // One hidden info panel, its Image and three texts, shared by all four buy buttons and the
        // upgrade button.
        img.infoOBroni = Build.Panel("WeaponInfo", canvas, false);
        Image infoImage = img.infoOBroni.GetComponent<Image>();
        Text infoName = Build.Text("WeaponName", img.infoOBroni.transform);
        Text infoPower = Build.Text("WeaponPower", img.infoOBroni.transform);
        Text infoRate = Build.Text("WeaponFireRate", img.infoOBroni.transform);

        // A hidden full-size button whose click calls DezaktywujButtony.
        img.przyciskPodSpodemZ = Build.Button("BuyBeneath", canvas, img.DezaktywujButtony).gameObject;
        img.przyciskPodSpodemZ.SetActive(false);
        img.panelZakup = Build.Obj("BuyPanel", canvas);
        img.lacznikZakup = Build.Panel("BuyLink", canvas, false);
        // Index i is cast to TypDzialka, so the order of names must follow the enum values and the
        // buttonDzialko, buttonLaser, buttonTesla, buttonRakiety fields filled below.
        ButtonKupMnie[] bkm = new ButtonKupMnie[4];
        string[] names = { "Cannon", "Laser", "Tesla", "Rocket" };
        GameObject[] ok = new GameObject[4], malo = new GameObject[4], na = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Buttons 100 apart at x = -150, -50, 50 and 150; the three variants of one weapon
            // (affordable, no money, N/A) are stacked on the same spot.
            Vector3 at = new Vector3(-150 + 100 * i, 0, 0);
            Button b = ShopButton("Buy" + names[i], img.panelZakup.transform, at, out GameObject confirm, out GameObject icon, out Image coin, out Text price);
            ok[i] = b.gameObject;
            bkm[i] = ok[i].AddComponent<ButtonKupMnie>();
            bkm[i].kup = (TypDzialka)i;
            bkm[i].tp = tp;
            bkm[i].tRodzica = ok[i].transform;
            bkm[i].zatwierdz = confirm; bkm[i].ikonka = icon; bkm[i].iKasa = coin; bkm[i].tKasa = price;
            bkm[i].infoOBroni = img.infoOBroni; bkm[i].infoImage = infoImage;
            bkm[i].infoNazwaDzialka = infoName; bkm[i].infoPower = infoPower; bkm[i].infoFireRate = infoRate;
            // A copy for the lambdas: capturing bkm[i] would read i when clicked, after the loop
            // has left it at 4, past the end of the array.
            ButtonKupMnie mine = bkm[i];
            // The affordable button passes true and the no-money variant false; the upgrade
            // buttons below pass them the other way round.
            b.onClick.AddListener(() => mine.PokazInfoOBroni(true));
            // Built like the affordable button, but its price, coin, icon and confirm parts are
            // discarded and it gets no ButtonKupMnie.
            malo[i] = ShopButton("Buy" + names[i] + "NoMoney", img.panelZakup.transform, at, out _, out _, out _, out _).gameObject;
            malo[i].GetComponent<Button>().onClick.AddListener(() => mine.PokazInfoOBroni(false));
            // Created inactive, with a plain image and an N/A label instead of the shop parts.
            na[i] = Build.Obj("Buy" + names[i] + "NA", img.panelZakup.transform, at, false);
            na[i].AddComponent<Image>();
            Build.Text("Buy" + names[i] + "NA label", na[i].transform, "N/A");
        }
        // Each button gets the other three. FindAll runs inside the loop, so i is still the
        // current index; four distinct components leave three each.
        for (int i = 0; i < 4; i++) bkm[i].bkmUstawDefault = System.Array.FindAll(bkm, o => o != bkm[i]);
        img.buttonDzialko = ok[0]; img.buttonLaser = ok[1]; img.buttonTesla = ok[2]; img.buttonRakiety = ok[3];
        img.buttonDzialkoMaloKasy = malo[0]; img.buttonLaserMaloKasy = malo[1]; img.buttonTeslaMaloKasy = malo[2]; img.buttonRakietyMaloKasy = malo[3];
        img.buttonDzialkoNA = na[0]; img.buttonLaserNA = na[1]; img.buttonTeslaNA = na[2]; img.buttonRakietyNA = na[3];

        img.przyciskPodSpodemU = Build.Button("UpgradeBeneath", canvas, img.DezaktywujButtony).gameObject;
        img.przyciskPodSpodemU.SetActive(false);
        img.panelUpgrade = Build.Obj("UpgradePanel", canvas);
        img.lacznikUpgrade = Build.Panel("UpgradeLink", canvas, false);
        // Upgrade and its no-money variant share x = -60; Sell sits at x = 60.
        Button up = ShopButton("Upgrade", img.panelUpgrade.transform, new Vector3(-60, 0, 0), out GameObject uc, out GameObject ui, out Image um, out Text ut);
        ButtonUpgrade bu = up.gameObject.AddComponent<ButtonUpgrade>();
        bu.tp = tp; bu.tRodzica = up.transform;
        bu.zatwierdz = uc; bu.ikonka = ui; bu.iKasa = um; bu.tKasa = ut;
        bu.infoOBroni = img.infoOBroni; bu.infoImage = infoImage; bu.infoNazwaDzialka = infoName; bu.infoPower = infoPower; bu.infoFireRate = infoRate;
        up.onClick.AddListener(() => bu.PokazInfoOBroni(false));
        img.buttonUpgrade = up.gameObject;
        Button upMalo = ShopButton("UpgradeNoMoney", img.panelUpgrade.transform, new Vector3(-60, 0, 0), out _, out _, out _, out _);
        upMalo.onClick.AddListener(() => bu.PokazInfoOBroni(true));
        img.buttonUpgradeMaloKasy = upMalo.gameObject;
        Button sell = ShopButton("Sell", img.panelUpgrade.transform, new Vector3(60, 0, 0), out GameObject sc, out GameObject si, out Image sm, out Text st);
        ButtonSprzedaj bs = sell.gameObject.AddComponent<ButtonSprzedaj>();
        bs.zatwierdz = sc; bs.ikonka = si; bs.iKasa = sm; bs.tKasa = st; bs.bu = bu;
        sell.onClick.AddListener(bs.Sprzedaj);
        // ButtonUpgrade and ButtonSprzedaj hold each other; bs.bu was set above.
        bu.bs = bs;
        img.buttonSprzedaj = sell.gameObject;

        // Energy for an advert: the question, its yes and OK buttons, and a blocker behind it.
        gzr.buttonZebyNieKlikac = Build.Panel("AdvertBlocker", canvas, true);
        // Blocker and question both start shown. The blocker is added to the canvas first, and UI
        // draws later siblings on top, so the question lies over it.
        gzr.zapytanie = Build.Panel("AdvertQuestion", canvas, true);
        gzr.tekstKomunikatu = Build.Text("AdvertText", gzr.zapytanie.transform);
        gzr.tak = Build.Button("AdvertYes", gzr.zapytanie.transform, gzr.PokaReklameZNagroda, "YES").gameObject;
        // One close action shared by the OK button and a click on the blocker; both hide the
        // question and the blocker.
        UnityEngine.Events.UnityAction close = () => { gzr.zapytanie.SetActive(false); gzr.buttonZebyNieKlikac.SetActive(false); };
        gzr.ok = Build.Button("AdvertOk", gzr.zapytanie.transform, close, "OK").gameObject;
        gzr.buttonZebyNieKlikac.AddComponent<Button>().onClick.AddListener(close);
        img.reklama = gzr.zapytanie;
        Build.Button("EnergyForAdvert", h, gzr.WlaczZapytanie, "+25");
        return img;
    }

    /// <summary>A shop button, hidden until its panel shows it: price text first, coin, icon, confirm tick.</summary>
    static Button ShopButton(string name, Transform parent, Vector3 at, out GameObject confirm, out GameObject icon, out Image coin, out Text price)
    {
        // A null action and a null label give a bare button with an image and no listener; the
        // shop component added by the caller handles the rest.
        Button b = Build.Button(name, parent, null, null, at);
        price = Build.Text(name + " price", b.transform);
        coin = Build.Image(name + " coin", b.transform);
        icon = Build.Obj(name + " icon", b.transform);
        // The confirm tick starts inactive.
        confirm = Build.Obj(name + " confirm", b.transform, default, false);
        b.gameObject.SetActive(false);
        return b;
    }

    /// <summary>
    /// Turns levelWaves[nr] into one Fale per wave and one RobWave per batch, all under a single
    /// UruchomWave.
    /// </summary>
    static void BuildWaves(int nr, Camera cam)
    {
        // One explosion, removed after 1 s, and two materials shared by every vehicle of the
        // level.
        GameObject explosion = Effect("Explosion", 1);
        Material original = new Material { name = "vehicle" }, predator = new Material { name = "camouflage" };

        UruchomWave uw = Build.Add<UruchomWave>("Waves");
        Transform[] ends = new Transform[2];
        for (int p = 0; p < 2; p++) ends[p] = Build.Obj("PathEnd" + (p + 1), null, pathEnd[p]).transform;
        // The end trigger at (140, 0, 150) is 40 deep in z, covering z = 130 to 170, so both path
        // ends (z = 140 and 160) lie inside it; it is 2 wide in x and 6 high.
        GameObject end = Build.Obj("PathEnd", uw.transform, new Vector3(140, 0, 150));
        BoxCollider endBox = end.AddComponent<BoxCollider>();
        endBox.isTrigger = true;
        endBox.size = new Vector3(2, 6, 40);
        end.AddComponent<KoniecSciezkiOdejmijZycie>();
        end.AddComponent<CzyMnieWidac>().c = cam;

        // Example: level 0, wave 2 has three batches, giving three RobWaves, one on path 0 and two
        // on path 1.
        var waves = levelWaves[nr];
        uw.f = new Fale[waves.Length];
        for (int w = 0; w < waves.Length; w++)
        {
            uw.f[w] = new Fale { rw = new RobWave[waves[w].Length] };
            for (int i = 0; i < waves[w].Length; i++)
            {
                (int path, TypPojazdu typ, int ile) = waves[w][i];
                RobWave rw = Build.Add<RobWave>($"Wave{w + 1} path{path + 1} {typ}", uw.transform);
                // Each batch has its own start point; those of one path lie within a unit, so they share an arrow.
                rw.punkStartu = Build.Obj("Start", rw.transform, pathStart[path] + new Vector3(0, 0, i * 0.1f)).transform;
                // All batches of one path share the same end object.
                rw.punkKoniec = ends[path];
                // Every batch gets its own vehicle prefab from Vehicle, with jakCzesto and
                // kiedyNastepny both set to 1.
                rw.jf = new[] { new JedenaFala { wrog = Vehicle(typ, explosion, original, predator).gameObject, ile = ile, jakCzesto = 1f, kiedyNastepny = 1f } };
                uw.f[w].rw[i] = rw;
            }
        }

        // The training dummy stands at (100, 0, 200), 10 m from the third spot; its energia of 3
        // from Vehicle is raised to 100000.
        ZarzadzanieWrogiem dummy = Vehicle(TypPojazdu.cwiczebny, explosion, original, predator, new Vector3(100, 0, 200));
        dummy.energia = 100000;
    }

    /// <summary>A vehicle prefab (or, given a place, a vehicle standing in the scene).</summary>
    static ZarzadzanieWrogiem Vehicle(TypPojazdu typ, GameObject explosion, Material original, Material predator, Vector3? place = null)
    {
        // Given a place, a scene object named TrainingDummy; otherwise a prefab named after the
        // type, such as "Vehicle predator".
        GameObject v = place.HasValue ? Build.Obj("TrainingDummy", null, place.Value) : StandIn.Prefab("Vehicle " + typ);
        // The layer the masks of the rockets, spots and barrels are built from.
        v.layer = EnemyLayer;
        BoxCollider box = v.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1, 0);
        box.size = new Vector3(2, 2, 4);
        // Kinematic, so that trigger events with the path end, which has no Rigidbody, still reach
        // the vehicle.
        v.AddComponent<Rigidbody>().isKinematic = true;
        // Only the moving vehicles get a NavMeshAgent; the training dummy stands still.
        if (typ != TypPojazdu.cwiczebny) v.AddComponent<NavMeshAgent>();
        GameObject body = Build.Obj("Body", v.transform);
        body.AddComponent<MeshRenderer>().material = original;
        // The health bar floats 3 m above the vehicle and turns to the camera; its red child is
        // what ZarzadzanieWrogiem gets.
        GameObject bar = Build.Obj("HealthBar", v.transform, new Vector3(0, 3, 0));
        bar.AddComponent<ObracanieDoKamery>();
        ZarzadzanieWrogiem zw = v.AddComponent<ZarzadzanieWrogiem>();
        zw.typPojazdu = typ;
        zw.speed = 6;
        // zPolemSilowym gets 5 energia and every other type 3; zwykly pays 10 and every other
        // type, predator included, pays 20.
        zw.energia = typ == TypPojazdu.zPolemSilowym ? 5 : 3;
        zw.ileKasyZaZniszczenie = typ == TypPojazdu.zwykly ? 10 : 20;
        zw.eksplozja = explosion;
        zw.czerwony = Build.Obj("HealthBarRed", bar.transform);
        zw.rodzicMaterial = body;
        zw.materialOryginal = original;
        zw.materialPredator = predator;
        return zw;
    }

    /// <summary>
    /// The first two spots lie at z = 150, between the two paths (z = 140 and 160); the third lies
    /// at z = 190.
    /// </summary>
    static readonly Vector3[] spotPlace = { new Vector3(100, 0, 150), new Vector3(120, 0, 150), new Vector3(100, 0, 190) };

    /// <summary>Three turret spots: the first two cover both paths, the third the training dummy.</summary>
    static void BuildSpots(IleMamGolda img)
    {
        // The shared table on the energy object, used for the fire rates below; the
        // TabelaParametrow each spot gets is not the one read here.
        TabelaParametrow table = img.GetComponent<TabelaParametrow>();
        GameObject flash = Effect("Flash", 0.1f), hole = Effect("Hole", 2f), blast = Effect("RocketExplosion", 1f);
        // One rocket prefab shared by every rocket model of every spot, its mask matching only the
        // enemy layer and its fire child starting inactive.
        GameObject rocket = StandIn.Prefab("Rocket");
        LotRakiety lot = rocket.AddComponent<LotRakiety>();
        lot.aS = rocket.AddComponent<AudioSource>();
        lot.mr = rocket.AddComponent<MeshRenderer>();
        lot.layer = 1 << EnemyLayer;
        lot.ogien = Build.Obj("Fire", rocket.transform, default, false);
        lot.wybuch = blast;
        GameObject sensor = Build.Obj("Sensor", rocket.transform);
        BoxCollider sensorBox = sensor.AddComponent<BoxCollider>();
        sensorBox.isTrigger = true;
        sensorBox.size = new Vector3(0.5f, 0.5f, 1);
        // The rocket's small trigger sensor points back to the rocket's LotRakiety.
        sensor.AddComponent<DetonujNaOslonie>().lr = lot;

        for (int n = 0; n < spotPlace.Length; n++)
        {
            string name = "Spot" + (n + 1);
            GameObject spot = Build.Obj(name, null, spotPlace[n]);
            BoxCollider click = spot.AddComponent<BoxCollider>();
            click.center = new Vector3(0, 1, 0);
            click.size = new Vector3(4, 2, 4);
            spot.AddComponent<TabelaParametrow>();
            Animation silo = spot.AddComponent<Animation>();
            // The silo clip lasts 1 s.
            silo.AddClip(Build.Clip(1f), "SiloOpen");
            ZnajdzIZniszcz ziz = spot.AddComponent<ZnajdzIZniszcz>();
            ziz.animOtwieranieSilosu = silo;
            ziz.mask = 1 << EnemyLayer;
            GameObject range = Build.Obj(name + " range", spot.transform);
            BoxCollider reach = range.AddComponent<BoxCollider>();
            reach.isTrigger = true;
            // Sized from the radius ZnajdzIZniszcz reports once added: a radius of 10 gives a 20
            // by 5 by 20 box, reaching 10 m each way in x and z.
            reach.size = new Vector3(2, 0.5f, 2) * ziz.GetPobierzPromienRazenia();
            // ColliderNiszcz and ZnajdzIZniszcz are linked both ways.
            ziz.cn = range.AddComponent<ColliderNiszcz>();
            ziz.cn.ziz2 = ziz;
            // Yaw object 1.5 m above the spot with the pitch object under it, so the models,
            // parented to pitch, turn with both.
            ziz.tymObracamyLewoPrawo = Build.Obj(name + " yaw", spot.transform, new Vector3(0, 1.5f, 0)).transform;
            ziz.tymObracamyGoraDol = Build.Obj(name + " pitch", ziz.tymObracamyLewoPrawo).transform;
            // models[type][level]: four types of four levels, 16 inactive models per spot, 48 in
            // all.
            GameObject[][] models = new GameObject[4][];
            for (int t = 0; t < 4; t++)
            {
                models[t] = new GameObject[4];
                for (int l = 0; l < 4; l++) models[t][l] = Model(name, ziz, (TypDzialka)t, l, table, flash, hole, rocket);
            }
            // Each array is taken by its enum value, so the index used here matches the cast in
            // Model.
            ziz.turretDzialo = models[(int)TypDzialka.dzialko];
            ziz.turretLaser = models[(int)TypDzialka.laser];
            ziz.turretTesla = models[(int)TypDzialka.tesla];
            ziz.turretWyrzutniaRakiet = models[(int)TypDzialka.rakieta];
        }
    }

    /// <summary>One level's model of one turret type: its shot clip recoils the barrel, which holds the type's script.</summary>
    static GameObject Model(string spot, ZnajdzIZniszcz ziz, TypDzialka typ, int level, TabelaParametrow table, GameObject flash, GameObject hole, GameObject rocket)
    {
        // Named with the type and a level counted from 1, such as "Spot1 laser 2", and created
        // inactive.
        GameObject model = Build.Obj($"{spot} {typ} {level + 1}", ziz.tymObracamyGoraDol, default, false);
        // One recoil per shot: a fire rate of 2 gives a 0.5 s clip.
        float length = 1f / table.Szybkostrzelnosc(typ, level);
        AnimationClip clip = Build.Clip(length);
        // The curve path "Barrel" must match the child created below. At 0.5 s the barrel's local
        // z goes 1 at 0 s, 0.6 at 0.25 s, and 1 again at 0.5 s, and 1 is also where the barrel
        // rests.
        clip.SetCurve("Barrel", typeof(Transform), "localPosition.z",
            new AnimationCurve(new Keyframe(0, 1), new Keyframe(length / 2, 0.6f), new Keyframe(length, 1)));
        model.AddComponent<Animation>().AddClip(clip, "Shot");
        GameObject barrel = Build.Obj("Barrel", model.transform, new Vector3(0, 0, 1));
        barrel.AddComponent<AudioSource>();
        LayerMask enemies = 1 << EnemyLayer;
        // dzialko and laser share the Strzal script, told apart by its two flags; only the laser
        // gets a LineRenderer.
        if (typ == TypDzialka.dzialko || typ == TypDzialka.laser)
        {
            Strzal s = barrel.AddComponent<Strzal>();
            s.ziz = ziz; s.zaczep = model.transform; s.mask = enemies;
            s.dzialko = typ == TypDzialka.dzialko;
            s.laser = typ == TypDzialka.laser;
            s.blysk = flash; s.dziura = hole;
            if (s.laser) barrel.AddComponent<LineRenderer>();
        }
        else if (typ == TypDzialka.rakieta)
        {
            // Unlike Strzal, whose zaczep is the model, the rocket script is given the barrel
            // itself.
            StrzalRakieta r = barrel.AddComponent<StrzalRakieta>();
            r.ziz = ziz; r.prefabRakiety = rocket; r.zaczep = barrel.transform; r.mask = enemies;
        }
        else
        {
            // The remaining type, tesla: two arcs, each with a LineRenderer, aim at a target
            // object 5 m ahead along the barrel.
            StrzalTesla t = barrel.AddComponent<StrzalTesla>();
            t.ziz = ziz; t.mask = enemies;
            t.target = Build.Obj("Target", barrel.transform, new Vector3(0, 0, 5));
            for (int a = 0; a < 2; a++)
            {
                LighteningScript arc = Build.Add<LighteningScript>("Arc" + (a + 1), barrel.transform);
                arc.gameObject.AddComponent<LineRenderer>();
                arc.target = t.target.transform;
            }
        }
        return model;
    }

    /// <summary>A prefab (explosion, flash, hole) that removes itself after these seconds.</summary>
    static GameObject Effect(string name, float seconds)
    {
        // DestroyCos gets the lifetime in seconds, such as 0.1 for the flash and 2 for the hole.
        GameObject g = StandIn.Prefab(name);
        g.AddComponent<DestroyCos>().czasSamozniszczenia = seconds;
        return g;
    }
}
