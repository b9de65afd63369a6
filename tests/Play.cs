using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Runs the example as its start command does, with its own PlayerPrefs file and printing kept.</summary>
public class Play
{
    readonly StringWriter output = new StringWriter();
    public readonly string PrefsPath;

    /// <summary>A new game (no saved progress) unless prefs are given, starting at scene.</summary>
    public Play(string scene = "Start", string prefsPath = null)
    {
        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "td3d-test-" + System.Guid.NewGuid() + ".prefs");
        PlayerPrefs.path = PrefsPath;
        StandIn.Output = output;
        Host.Start(scene);
    }

    /// <summary>Runs the commands; returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string c in commands) Host.Execute(c);
        return output.ToString().Substring(from);
    }

    /// <summary>A new PlayerPrefs file holding these saved values.</summary>
    public static string Saved(params (string key, int value)[] values)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "td3d-test-" + System.Guid.NewGuid() + ".prefs");
        foreach ((string key, int value) in values) PlayerPrefs.SetInt(key, value);
        return PlayerPrefs.path;
    }

    /// <summary>Runs half seconds until a level's result shows, for at most this long; returns it.</summary>
    public string RunUntilResult(float seconds)
    {
        for (float t = 0; t < seconds && Text("ResultText") == null; t += 0.5f) Run("wait 0.5");
        return Text("ResultText");
    }

    public string Output => output.ToString();
    public static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>()?.text;
    public static bool Shown(string name) => GameObject.Find(name) != null;
}
