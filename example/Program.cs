// The start: does the engine's part. It registers a builder for each scene, loads the first one
// and passes the commands typed on standard input to the scripts, running the frames in between.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // The first command-line argument names the scene to open; with none, "Start" loads.
        Host.Start(args.Length > 0 ? args[0] : "Start");
        Host.Run(Console.In);
        return 0;
    }
}

public static class Host
{
    /// <summary>
    /// Each simulated frame advances time by 1/30 s, so "wait 1" runs 30 frames.
    /// </summary>
    const float Step = 1f / 30f;

    /// <summary>Registers the scenes (the game's build list, then Demo) and loads the first.</summary>
    public static void Start(string scene)
    {
        StandIn.Reset();
        Scenes.Register();
        // Registration must come before this call, or the scene name given here would not be known
        // yet.
        StandIn.LoadScene(scene);
    }

    public static void Run(TextReader input)
    {
        string line;
        // The loop ends at the end of input, on a quit request from a script, or when Execute
        // returns false for the "quit" command.
        while (!StandIn.QuitRequested && (line = input.ReadLine()) != null)
            if (!Execute(line)) break;
    }

    /// <summary>Runs one command; false once the program should end.</summary>
    public static bool Execute(string line)
    {
        // Empty entries are dropped, so "wait   2" splits into "wait" and "2". Blank lines and
        // lines starting with # are skipped without being echoed.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        // The command is echoed before it runs, so its output follows its own line.
        StandIn.Print("> " + line.Trim());
        try
        {
            switch (w[0])
            {
                // The seconds are turned into whole frames: "wait 0.5" gives Round(0.5 / (1/30)) =
                // 15 frames.
                case "wait": Frames(Num(w[1])); break;
                // The words after "click" are joined with single spaces, so a name with spaces
                // still matches, but runs of spaces collapse: "Mission1   lock" looks for
                // "Mission1 lock".
                case "click": Click(string.Join(" ", w.Skip(1))); break;
                // The key name ignores case, so "key e" gives KeyCode.E. One frame then runs so
                // scripts see the press; an unknown name throws ArgumentException, which is caught
                // below.
                case "key": Input.PressKey(Enum.Parse<KeyCode>(w[1], true)); Frame(); break;
                // "mouse" and "turn" only set input and run no frame, so their effect shows at the
                // next command that runs frames.
                case "mouse": Input.SetMouseButton(0, w[1] == "down"); break;
                case "turn": Input.SetAxis("Mouse X", Num(w[1])); Input.SetAxis("Mouse Y", Num(w[2])); break;
                case "drag": Drag(new Vector2(Num(w[1]), Num(w[2])), new Vector2(Num(w[3]), Num(w[4]))); break;
                case "pinch": Pinch(Num(w[1])); break;
                case "look": Look(); break;
                case "quit": return false;
                default: StandIn.Print("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            // A missing argument (IndexOutOfRangeException), a number that does not parse
            // (FormatException) or a bad key name is reported, and reading continues.
            StandIn.Print("bad command: " + line.Trim());
        }
        // This is false when a script asked to quit while the command ran.
        return !StandIn.QuitRequested;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the system locale.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Frame(System.Action events = null)
    {
        if (!StandIn.QuitRequested) StandIn.Frame(Step, events);
    }

    public static void Frames(float seconds)
    {
        // The quit check runs on every iteration, so a long wait stops at the frame where a quit
        // was requested.
        for (int i = 0; i < Math.Round(seconds / Step) && !StandIn.QuitRequested; i++) Frame();
    }

    /// <summary>The object's IPointerClickHandler, else its enabled Button, during the next frame.</summary>
    static void Click(string name) => Frame(() => ClickNow(name));

    static void ClickNow(string name)
    {
        GameObject g = GameObject.Find(name);
        // For a name that is not found, g is null, so handler and button stay null and "nothing to
        // click" is printed. Only enabled behaviours count as handlers.
        IPointerClickHandler handler = g?.GetComponents<MonoBehaviour>().Where(m => m.enabled).OfType<IPointerClickHandler>().FirstOrDefault();
        Button button = g?.GetComponent<Button>();
        if (handler != null)
        {
            // The handler gets screen coordinates through the main camera; with no main camera,
            // the world position is passed as it is.
            Vector3 p = Camera.main != null ? Camera.main.WorldToScreenPoint(g.transform.position) : g.transform.position;
            handler.OnPointerClick(new PointerEventData(EventSystem.current) { position = p });
        }
        else if (button != null && button.enabled) button.onClick.Invoke();
        else StandIn.Print("nothing to click: " + name);
    }

    static void Drag(Vector2 from, Vector2 to)
    {
        // A drag takes 12 frames: Began, ten Moved steps and Ended. From (0,0) to (100,0), each
        // Moved touch has deltaPosition (10,0).
        const int steps = 10;
        Input.SetTouches(new Touch { position = from, phase = TouchPhase.Began });
        Frame();
        Vector2 at = from;
        for (int i = 1; i <= steps; i++)
        {
            Vector2 next = from + (to - from) * (i / (float)steps);
            Input.SetTouches(new Touch { position = next, deltaPosition = next - at, phase = TouchPhase.Moved });
            Frame();
            at = next;
        }
        Input.SetTouches(new Touch { position = to, phase = TouchPhase.Ended });
        Frame();
        // Clearing the touches, without running a frame, leaves later frames with no finger down.
        Input.SetTouches();
    }

    static void Pinch(float d)
    {
        const int steps = 10;
        // Both fingers start 100 px either side of the screen centre, and each of the 10 frames
        // moves each one d/20 outward. With d = 100, move is 5 and the gap grows from 200 to 300.
        // A negative d pinches inward.
        Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f), half = new Vector2(100, 0), move = new Vector2(d / 2f / steps, 0);
        for (int i = 1; i <= steps; i++)
        {
            Vector2 o = half + move * i;
            Input.SetTouches(new Touch { fingerId = 0, position = c - o, deltaPosition = -move, phase = TouchPhase.Moved },
                new Touch { fingerId = 1, position = c + o, deltaPosition = move, phase = TouchPhase.Moved });
            Frame();
        }
        Input.SetTouches();
    }

    public static void Look()
    {
        StandIn.Print($"scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale.ToString(CultureInfo.InvariantCulture)}");
        foreach (Text t in Object.FindObjectsOfType<Text>())
            if (t.enabled) StandIn.Print($"  text {t.name}: \"{t.text.Replace("\n", "\\n")}\"" + Colour(t));
        Camera cam = Camera.main;
        if (cam != null) StandIn.Print($"  camera {cam.name} at {cam.transform.position} angles {cam.transform.eulerAngles}");
        StandIn.Print("  images: " + string.Join(", ", Object.FindObjectsOfType<Image>().Where(i => i.enabled).Select(i => i.name + Colour(i))));
        StandIn.Print("  clickable: " + string.Join(", ", Clickable()));
    }

    /// <summary>
    /// A colour is printed only when it is not white.
    /// </summary>
    static string Colour(Graphic g) => g.color != Color.white ? $" ({g.color})" : "";

    /// <summary>
    /// Distinct keeps one entry per name, so two clickable components on one object, or two objects
    /// with the same name, appear once.
    /// </summary>
    public static IEnumerable<string> Clickable() =>
        Object.FindObjectsOfType<MonoBehaviour>()
            .Where(m => m.enabled && (m is IPointerClickHandler || m is Button))
            .Select(m => m.name).Distinct();
}
