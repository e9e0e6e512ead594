/*
 * Base class for the xunit game tests. Each test gets its own temporary prefs file, which the
 * PLAYERPREFS variable points to, and every public static field of GameVar is put back to the
 * value captured when the class was first used. Each test also gets fixed phone and sign-in
 * settings, and engine output is collected into Lines. Then the host starts and the random seed is
 * fixed at 3. Run passes commands to the host in order. ToMenu and ToZone drive from the title to
 * the menu or a zone and assert the scene reached. The tests run one at a time because all of this
 * state is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with its own prefs file and the game state at its defaults.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Captured once, when the class is first used, so each constructor can restore all of these
    /// public statics to their starting values.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> defaults = typeof(GameVar).GetFields(BindingFlags.Public | BindingFlags.Static)
        .ToDictionary(f => f, f => f.GetValue(null));
    protected readonly List<string> Lines = new List<string>();
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        // Set before Start so that any PlayerPrefs use during Start reads and writes this test's
        // fresh file.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
        foreach (var d in defaults) d.Key.SetValue(null, d.Value);
        PhoneActivity.NetworkTimeAuto = "1";
        GooglePlayGames.PlayGamesPlatform.SignInFails = false;
        Engine.Output = Lines.Add;
        Start();
    }

    protected void Start()
    {
        Host.Start();
        // Seeded after Host.Start, so only the draws made after the host starts follow this fixed
        // sequence.
        UnityEngine.Random.InitState(3);
    }

    protected void Run(params string[] commands) { foreach (var c in commands) Host.Execute(c); }

    /// <summary>Touches the title, sets the loaded state up, and waits for the menu.</summary>
    protected void ToMenu(Action setup = null)
    {
        Run("tap");
        setup?.Invoke();
        Run("wait 1");
        Assert.Equal("MenuScene", Engine.SceneName);
    }

    /// <summary>Walks through the gate; the dungeon's setup must meet its checks.</summary>
    protected void ToZone(string gate, Action setup = null)
    {
        ToMenu(setup);
        Run("walk " + gate, "wait 0.3");
        if (gate == "dungeon") Run("press YesNoPopup yes", "wait 0.1");
        Assert.Equal("DesertScene", Engine.SceneName);
        Assert.Equal(gate, GameVar.mGate);
    }

    protected string Shown()
    {
        // Cleared first so that the joined text holds only what show printed.
        Lines.Clear();
        Run("show");
        return string.Join("\n", Lines);
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static GameObject Hero { get { return GameObject.FindGameObjectWithTag("Player"); } }
    protected static int Count(string name) { return Engine.SceneObjects().Count(g => g.name == name && g.activeSelf); }

    public void Dispose()
    {
        // Output goes back to the console. File.Delete does not throw if the prefs file was never
        // written.
        Engine.Output = Console.WriteLine;
        File.Delete(Prefs);
    }
}
