using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own save folder and a game whose static state is as at launch.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string saveDir = Path.Combine(Path.GetTempPath(), "archery-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = saveDir;
        Application.quitRequested = false;
        Engine.Reset();
        Debug.errors.Clear();
        UnityEngine.Random.InitState(7);
        foreach (Type type in typeof(GameDate).Assembly.GetTypes())
        {
            if (type == typeof(GameDate) || type == typeof(GameState) || type == typeof(PlayerState))
                type.TypeInitializer?.Invoke(null, null);
            if (type == typeof(PlayerAnimationClip)) PlayerAnimationClip.name = PlayerAnimationClip.Name.huxi;
            if (type == typeof(GameState)) GameState.preState = GameState.State.Null;
            FieldInfo instance = type.GetField("instance", BindingFlags.Public | BindingFlags.Static);
            if (instance != null && !type.IsGenericTypeDefinition) instance.SetValue(null, null);
        }
        ((IDictionary)typeof(MyResourceLoader).GetField("_prefixContainer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        Time.timeScale = 1f;
    }

    /// <summary>A script that throws fails the test, though the loop survives it as Unity does.</summary>
    public void Dispose()
    {
        string thrown = string.Join("\n", Engine.Exceptions);
        Engine.Reset();
        if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
        Assert.True(thrown.Length == 0, thrown);
    }

    /// <summary>The game as launched: the startup scene loaded and run until the next scene is up.</summary>
    protected static void Launch() { Host.Start(); }

    /// <summary>Quits and launches again on the same saves.</summary>
    protected static void Relaunch()
    {
        Engine.Reset();
        ((IDictionary)typeof(MyResourceLoader).GetField("_prefixContainer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        typeof(GameDate).TypeInitializer.Invoke(null, null);
        Host.Start();
    }

    protected static string Run(params string[] commands)
    {
        string output = "";
        foreach (string c in commands) output += Host.Run(c);
        return output;
    }

    protected static void Frames(int count) { Engine.RunFrames(count); }

    protected static string Screen() { return Host.Show(); }
}
