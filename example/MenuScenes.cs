// The Start and Menu scenes, built from the game's own components.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static partial class Scenes
{
    /// <summary>The game's build list in order, then the turret pack's Demo outside it.</summary>
    public static void Register()
    {
        StandIn.RegisterScene("Start", BuildStart);
        StandIn.RegisterScene("Menu", BuildMenu);
        // The levels are registered between Menu and Demo, so the build order runs Start, Menu,
        // then the levels.
        RegisterLevels();
        StandIn.RegisterScene("Demo", BuildDemo, false);
    }

    static void BuildStart()
    {
        // The Start scene holds only these two components and no camera or canvas.
        Build.Add<Reklama>("Reklama");
        Build.Add<LadujScene>("LadujScene");
    }

    static void BuildMenu()
    {
        // The camera is placed at (0, 1, -10) with no rotation.
        Build.MainCamera(new Vector3(0, 1, -10), Quaternion.identity);
        GameObject canvas = Build.Obj("Canvas");
        Transform c = canvas.transform;

        GameObject loading = Build.Panel("LoadingPanel", c, true);
        LadujScene laduj = Build.Add<LadujScene>("LadujScene");
        // The loader is given its loading panel and text here, before any mission button can call
        // it.
        laduj.menu = true;
        laduj.panelLoading = loading;
        laduj.textLoading = Build.Text("LoadingText", loading.transform);

        for (int n = 0; n < 3; n++)
        {
            // The copy gives each lambda its own value. Capturing the shared loop variable n would
            // make every button pass 3.
            int nr = n;
            // Buttons sit at x = 400 + 500n, which gives 400, 900 and 1400, all at y 600.
            Button b = Build.Button("Mission" + (n + 1), c, () => laduj.ZapiszWKtoraMapeWszedles(nr), "", new Vector3(400 + 500 * n, 600, 0));
            GwiazdkiWMenu gm = b.gameObject.AddComponent<GwiazdkiWMenu>();
            // The scene number is zero-based, so the Mission1 button gets 0.
            gm.scenaNr = n;
            gm.zamkniete = Build.Image("Mission" + (n + 1) + " lock", b.transform);
            gm.tloPodGwiazdki = Build.Obj("Mission" + (n + 1) + " stars", b.transform);
            gm.gwiazkiON = new Image[3];
            gm.gwiazkiOFF = new Image[3];
            for (int s = 0; s < 3; s++)
            {
                // Each mission gets three "on" and three "off" star images, for example "Mission2
                // star3 on" when n = 1 and s = 2.
                gm.gwiazkiON[s] = Build.Image($"Mission{n + 1} star{s + 1} on", gm.tloPodGwiazdki.transform);
                gm.gwiazkiOFF[s] = Build.Image($"Mission{n + 1} star{s + 1} off", gm.tloPodGwiazdki.transform);
            }
        }

        PlayerPrefsy pp = Build.Add<PlayerPrefsy>("PlayerPrefsy");
        Build.Button("Reset", c, pp.ResetGry, "RESET");
        Build.Button("UnlockAll", c, pp.UnlockAll, "UNLOCK ALL");

        RateUs rate = Build.Add<RateUs>("RateUs");
        // RateUs is given the button's GameObject, not the Button component.
        rate.button = Build.Button("RateUsButton", c, rate.NacisnietoButton, "RATE US").gameObject;

        Gwiazdki gw = Build.Add<Gwiazdki>("Gwiazdki");
        gw.panelGwiazdki = Build.Panel("StarsPanel", c, false);
        gw.panelDzieki = Build.Panel("ThanksPanel", c, false);
        Build.Text("ThanksText", gw.panelDzieki.transform, "Thank you!");
        Build.Button("ThanksClose", gw.panelDzieki.transform, () => gw.panelDzieki.SetActive(false), "OK");
        // The RATE button only opens the stars panel; both panels are built with false.
        gw.buttonRateUs = Build.Button("RateStars", c, () => gw.panelGwiazdki.SetActive(true), "RATE").gameObject;
        gw.gwiazdkiOn = new GameObject[5];
        gw.gwiazdkiOff = new GameObject[5];
        for (int s = 0; s < 5; s++)
        {
            // The copy ile runs from 1 to 5, so the Star3 button calls UstawGwiazdki(3).
            int ile = s + 1;
            Button star = Build.Button("Star" + ile, gw.panelGwiazdki.transform, () => gw.UstawGwiazdki(ile));
            gw.gwiazdkiOn[s] = Build.Image("Star" + ile + " on", star.transform).gameObject;
            // The "on" images start hidden while the "off" images stay visible.
            gw.gwiazdkiOn[s].SetActive(false);
            gw.gwiazdkiOff[s] = Build.Image("Star" + ile + " off", star.transform).gameObject;
        }
        Build.Button("StarsConfirm", gw.panelGwiazdki.transform, gw.Potwierdz, "OK");

        Lasery lasery = Build.Add<Lasery>("Lasery");
        Build.Button("LaserBalls", c, lasery.LadujLasery, "LASER BALLS");
        Build.Button("LaserSpinLink", c, lasery.LadujLaserSpin, "LASER SPIN");

        Banner banner = Build.Add<Banner>("Banner", c);
        // The banner's object gets an Image and a Button so it can be clicked, and a click calls
        // LaserSpin.
        banner.gameObject.AddComponent<Image>();
        banner.gameObject.AddComponent<Button>().onClick.AddListener(banner.LaserSpin);

        ButtonTRR trr = Build.Add<ButtonTRR>("TRR", c);
        // Both TRR buttons are children of the TRR object.
        Build.Button("TRRLink", trr.transform, trr.TRR, "THE ROTATING ROOM");
        Build.Button("TRRClose", trr.transform, trr.Wylacz, "X");

        BuildPromo(canvas);
        // On its Start, this component sends an analytics event named after the active scene, here
        // "Menu".
        Build.Add<AnalitykaUnity>("AnalitykaUnity");
        // Sets the time scale back to 1, which a level may have left stopped.
        Build.Add<CzasStartStop>("CzasStartStop");
    }

    /// <summary>The promo of another game: its own UI, video and orthographic camera over the right half.</summary>
    static void BuildPromo(GameObject canvas)
    {
        GameObject promo = Build.Obj("Promo");
        ReklamaUniwersalna ru = promo.AddComponent<ReklamaUniwersalna>();
        ru.canvasWlasciwy = canvas;
        ru.UI = Build.Obj("PromoUI", promo.transform);
        ru.tytul = Build.Text("PromoTitle", ru.UI.transform);
        Build.Button("PromoStore", ru.UI.transform, ru.WejdzDoSklepu, "GET IT");
        Build.Button("PromoClose", ru.UI.transform, ru.WylaczReklame, "X");
        ru.vc = new VideoClip { name = "promo video" };
        ru.vp = promo.AddComponent<VideoPlayer>();
        ru.obrazekWTle = new Sprite();
        // The picture sits at z 5 and the camera at z -10, so the picture is in front of the
        // camera.
        ru.obrazek = Build.Add<SpriteRenderer>("PromoPicture", promo.transform, new Vector3(0, 0, 5));
        ru.kamera = Build.Add<Camera>("PromoCamera", promo.transform, new Vector3(0, 0, -10));
        ru.kamera.orthographic = true;
        // The viewport covers the right half of the screen: it starts at x 0.5, is 0.5 wide and
        // takes the full height. With a 1920-wide screen, its left edge is at pixel 960.
        ru.kamera.rect = new Rect(0.5f, 0, 0.5f, 1);
        // The promo's left edge rests between these two markers.
        ru.krawedz = Build.Obj("PromoEdge", promo.transform, new Vector3(-4f, 0, 0)).transform;
        // On each frame, Update grows orthographicSize by 0.02 while the edge at x -4 shows left
        // of the viewport, and shrinks it while the margin at x -5 shows right of it.
        ru.krawedzMargines = Build.Obj("PromoEdgeMargin", promo.transform, new Vector3(-5f, 0, 0)).transform;
    }
}
