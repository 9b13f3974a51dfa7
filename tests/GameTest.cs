// Each test starts a new game: Global's values as at start-up, empty PlayerPrefs (in memory), an empty engine.
// A test fails when a script threw or logged an error (the engine stand-in goes on after both, as Unity does).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Snapshot of every writable static field of Global, taken once when the class is first used.
    /// Constants and readonly fields are left out because they never change between tests. Arrays
    /// are copied so that a test writing into an element cannot alter the snapshot.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> startValues = typeof(Global)
        .GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));

    readonly TextWriter stdout = Console.Out, stderr = Console.Error;
    readonly StringWriter log = new StringWriter(), errors = new StringWriter();

    protected GameTest()
    {
        // The array is copied again on restore so each test gets its own copy and cannot change
        // the snapshot through it.
        foreach (var kv in startValues) kv.Key.SetValue(null, kv.Value is Array a ? a.Clone() : kv.Value);
        // The path is unset before Reload so the prefs start empty in memory.
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", null);
        PlayerPrefs.Reload();
        Host.Reset();
        // A fixed seed makes random spawns and aims repeat from run to run, which the exact counts
        // in the tests rely on.
        UnityEngine.Random.seed = 1;
        Console.SetOut(log);
        Console.SetError(errors);
    }

    // What Debug.Log printed so far.
    protected string Log { get { return log.ToString(); } }

    // Starts a level as the example does: mode 0 campaign, 1 skirmish.
    protected static GameScene StartLevel(string level, int mode = 0)
    {
        PlayerPrefs.SetInt("gamemode", mode);
        return SceneBuilder.Build(level);
    }

    // Holds a button, key or touch for one frame.
    protected static void PressButton(string name) { Input.SetButton(name, true); Host.Step(0.02f); Input.SetButton(name, false); Host.Step(0.02f); }
    /// <summary>
    /// The key is held for one step and released for one more, so scripts see both the press and
    /// the release.
    /// </summary>
    protected static void PressKey(KeyCode key) { Input.SetKey(key, true); Host.Step(0.02f); Input.SetKey(key, false); Host.Step(0.02f); }
    protected static void Touch(float x, float y)
    {
        // Began, Ended, then no touch at all, each for one step, so the release is seen before the
        // next touch.
        Input.SetTouches(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began }); Host.Step(0.02f);
        Input.SetTouches(new Touch { position = new Vector2(x, y), phase = TouchPhase.Ended }); Host.Step(0.02f);
        Input.SetTouches(); Host.Step(0.02f);
    }
    protected static void Touch(Vector2 at) { Touch(at.x, at.y); }

    // The middle of the fire button: its transform's viewport position plus its pixel inset.
    protected static Vector2 FireButtonCentre()
    {
        GUITexture gui = GameObject.Find("FireButton").GetComponent<GUITexture>();
        Vector3 p = gui.transform.position;
        Rect r = gui.pixelInset;
        // Example: viewport x 0.9 on an 800 px screen with inset x -40 and width 64 gives 720 - 40
        // + 32 = 712.
        return new Vector2(p.x * Screen.width + r.x + r.width / 2, p.y * Screen.height + r.y + r.height / 2);
    }
    protected static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); }

    public void Dispose()
    {
        // The console is restored before asserting, so a failing assert does not leave later tests
        // writing into this test's writers.
        Console.SetOut(stdout);
        Console.SetError(stderr);
        Assert.Equal("", errors.ToString());
        Assert.DoesNotContain("Error: ", log.ToString());
    }
}
