// Test helper: starts the game as the player does, with the game's static state and its data
// folder new for each test, and the console caught to read what the game and the stand-ins said.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    private static readonly TextWriter _console = Console.Out;
    protected readonly StringWriter Log = new StringWriter();
    protected readonly string DataPath = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("STUB_DATA_PATH", DataPath);
        Environment.SetEnvironmentVariable("STUB_LOCATION", null);
        Environment.SetEnvironmentVariable("STUB_WEB_BASE", null);
        Console.SetOut(Log);
        Host.Reset();
        ResetStatics();
    }

    /// <summary>
    /// The app started anew on the same data folder: the game's statics as in a new process.
    /// </summary>
    protected void Restart(params string[] commands)
    {
        ResetStatics();
        Start(commands);
    }

    private static void ResetStatics()
    {
        if (_initial == null)
        {
            _initial = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(GameProgress).Assembly.GetTypes())
                if (type != typeof(GameProgress) && !type.ContainsGenericParameters)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!field.IsLiteral && !field.IsInitOnly) _initial[field] = field.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> field in _initial)
            field.Key.SetValue(null, field.Value is Array array ? array.Clone() : field.Value);
    }

    /// <summary>
    /// The game's static fields as a new process has them. GameProgress's initializer needs
    /// LevelLoader awake; once it ran, GameProgress reads everything anew when not initialized.
    /// </summary>
    private static Dictionary<FieldInfo, object> _initial;

    protected static void ResetProgress()
    {
        typeof(GameProgress).GetField("_initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
    }

    /// <summary>
    /// Starts the player at the loading screen and types the commands.
    /// </summary>
    protected void Start(params string[] commands)
    {
        Player.Start();
        ResetProgress();
        Do(commands);
    }

    /// <summary>
    /// A first start through the intro to the menu.
    /// </summary>
    protected void StartAtMenu()
    {
        Start("wait 3", "click Done");
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
    }

    protected string Screen => Player.Show();

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected GameObject Find(string name) => Player.Find(new[] { name }, 0);

    public void Dispose()
    {
        Console.SetOut(_console);
        Directory.Delete(DataPath, true);
    }
}
