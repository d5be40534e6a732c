using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: NoLoggedException]

/// <summary>
/// Fails a test whose run logged an exception: the engine, like Unity, logs one thrown in a message
/// or a callback and goes on.
/// </summary>
public class NoLoggedExceptionAttribute : BeforeAfterTestAttribute
{
    public override void Before(MethodInfo methodUnderTest)
    {
        TestGame.Exceptions.Clear();
    }

    public override void After(MethodInfo methodUnderTest)
    {
        Assert.Empty(TestGame.Exceptions);
    }
}

/// <summary>
/// Boots the game the way the host does, as a fresh process would, and reads back what it logged.
/// </summary>
public static class TestGame
{
    public static readonly List<string> Log = new List<string>();
    public static readonly List<string> Exceptions = new List<string>();
    //the game's statics as a new process has them
    static readonly List<KeyValuePair<FieldInfo, object>> Statics = new List<KeyValuePair<FieldInfo, object>>();

    static TestGame()
    {
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!field.IsLiteral && !field.IsInitOnly && !type.ContainsGenericParameters)
                {
                    Statics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                }
            }
        }
        Application.logMessageReceived += (condition, stackTrace, type) =>
        {
            Log.Add(condition);
            if (type == LogType.Exception)
            {
                Exceptions.Add(condition);
            }
        };
        PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "drawline-tests-" + Environment.ProcessId + ".json");
    }

    /// <summary>
    /// A new save unless keepSave; the remote config at config (null: the game's own address); setup
    /// runs after the game's statics are fresh and before the boot. Frames run until the level is up.
    /// </summary>
    public static void Boot(bool keepSave = false, string config = "file:///missing/config.json", Action setup = null, int width = 750, int height = 1334)
    {
        foreach (KeyValuePair<FieldInfo, object> field in Statics)
        {
            field.Key.SetValue(null, field.Value);
        }
        ResManager.Clear();
        if (!keepSave)
        {
            PlayerPrefs.DeleteAll();
        }
        Log.Clear();
        setup?.Invoke();
        GameHost.Boot(width, height, config);
        EngineLoop.Run(1);
    }

    public static string Run(string commands)
    {
        string output = "";
        foreach (string line in commands.Split('\n'))
        {
            output += GameHost.Execute(line);
        }
        return output;
    }

    public static T Controller<T>(ControllerType type) where T : class, IController
    {
        return GameManager.Instance.GetController(type) as T;
    }

    public static PlayerData Player
    {
        get { return Controller<PlayerController>(ControllerType.Player).PlayerData; }
    }

    public static GameLevelController Levels
    {
        get { return Controller<GameLevelController>(ControllerType.GameLevel); }
    }

    public static T UI<T>(string name) where T : UIBase
    {
        return UIManager.GetInstance().GetUI(name) as T;
    }

    public static bool Sent(string eventName)
    {
        return Log.Exists(line => line.StartsWith("UMEvent " + eventName + " "));
    }
}
