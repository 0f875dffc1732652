using System;
using System.Collections;
using System.Collections.Generic;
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

    /// <summary>The game scripts' static fields as at launch (GameDate, every instance, and the rest).</summary>
    static readonly Dictionary<FieldInfo, object> launchState = Snapshot();

    static Dictionary<FieldInfo, object> Snapshot()
    {
        Dictionary<FieldInfo, object> state = new Dictionary<FieldInfo, object>();
        foreach (Type type in typeof(GameDate).Assembly.GetTypes())
        {
            if (type.Namespace != null || type.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) state[f] = Copy(f.GetValue(null));
        }
        return state;
    }

    static object Copy(object value)
    {
        if (value is UnityEngine.Object) return null;
        if (value is Array) return ((Array)value).Clone();
        if (value is IList)
        {
            IList copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in (IList)value) copy.Add(item);
            return copy;
        }
        if (value is IDictionary)
        {
            IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
            foreach (DictionaryEntry item in (IDictionary)value) copy.Add(item.Key, item.Value);
            return copy;
        }
        return value;
    }

    static void RestoreLaunchState()
    {
        foreach (KeyValuePair<FieldInfo, object> field in launchState) field.Key.SetValue(null, Copy(field.Value));
    }

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = saveDir;
        Application.quitRequested = false;
        Engine.Reset();
        Debug.errors.Clear();
        Debug.logs.Clear();
        UnityEngine.Random.InitState(7);
        Time.timeScale = 1f;
        RestoreLaunchState();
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

    /// <summary>A launch after the first play: the hall.</summary>
    protected static void LaunchToHall()
    {
        GameDate.saveFirstPlay(false);
        Launch();
        Assert.Equal("Scene_Hall", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    /// <summary>From the hall, a normal level opened (and unlocked first when past level 1).</summary>
    protected static void OpenLevel(int level)
    {
        if (level > 1) GameDate.saveLevel_Locks(level);
        LaunchToHall();
        Run("click NormalBtn", "click Level_" + level + "/LevelBtn", "frames 112");
        Assert.Equal("Scene_Game_Sport", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    /// <summary>Quits and launches again on the same saves.</summary>
    protected static void Relaunch()
    {
        Engine.Reset();
        RestoreLaunchState();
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
