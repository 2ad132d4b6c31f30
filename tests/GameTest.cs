using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine, an empty PlayerPrefs folder and captured output, and drives
/// the game with the player's own commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Directory.CreateDirectory(Data);
        Console.SetOut(output);
        UnityEngine.Random.InitState(1);
        LaunchStatics();
    }

    /// <summary>The game's static fields as a fresh launch has them, read before any test runs.</summary>
    static readonly (FieldInfo field, object value)[] launch = typeof(SoundManager).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

    static void LaunchStatics()
    {
        foreach (var (field, value) in launch) field.SetValue(null, value);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Data, true);
    }

    /// <summary>Everything printed so far.</summary>
    protected string Output => output.ToString();

    /// <summary>Writes saved progress first, as the player's PlayerPrefs file holds it.</summary>
    protected void Prefs(params string[] lines) => File.WriteAllLines(Path.Combine(Data, "PlayerPrefs.txt"), lines);

    protected void Start(string scene = "Title") => Session.Start(Data, scene);

    protected void Tap(string name) => Assert.Null(Session.Tap(name));
    protected void Hold(string name, float seconds) => Assert.Null(Session.Hold(name, seconds));
    protected void Drag(string name, string target) => Assert.Null(Session.Drag(name, target));
    protected void Wait(float seconds) => Session.Wait(seconds);

    /// <summary>Matui from stage select, through the opening, description and tutorial to play.</summary>
    protected void MatuiToPlay()
    {
        Start("StageSelect");
        Tap("MatuiButton");
        Wait(3.5f);
        Tap("CloseDescription");
        Tap("TutorialPanel");
    }

    /// <summary>Six dust creatures, the stash, the woman: Matui's clear animation ends in a win.</summary>
    protected void WinMatui()
    {
        MatuiToPlay();
        Wait(10.5f);
        for (int i = 0; i < 24; i++) Tap("Hokori(Clone)");
        Tap("DustBoxButton");
        Tap("KusuriDiscover");
        Tap("KusuriDiscoverCallBack");
        Tap("WomanDiscover");
        Wait(4.8f);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static bool Shown(string name) => Session.Find(name) != null;
    protected static string TextOf(string name) => Session.Find(name).GetComponent<Text>().text;
    protected static string TextureOf(string name) => Session.Find(name).GetComponent<RawImage>().texture?.name;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key, -1);
}
