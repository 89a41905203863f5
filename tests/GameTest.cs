using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine anew with a data folder of its own, and builds scenes with the
/// example's scene builders.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
    }

    /// <summary>Loads a scene and runs it for a second, past the menu's start page.</summary>
    protected static void Load(string scene)
    {
        Scenes.Start(scene);
        Wait(1);
    }

    protected static void Wait(float seconds)
    {
        Engine.Run((int)Math.Round(seconds / Engine.FrameTime));
    }

    protected static T Field<T>(object owner, string name)
    {
        for (Type t = owner.GetType(); t != null; t = t.BaseType)
        {
            System.Reflection.FieldInfo f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (f != null) return (T)f.GetValue(owner);
        }
        throw new ArgumentException(name);
    }

    protected static bool Page(int page)
    {
        return Field<GameObject[]>(CanvSwitch.Instance, "pages")[page].activeSelf;
    }
}
