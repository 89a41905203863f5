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
        LocalizationSupport.UseSystemLanguage = false;
        LocalizationSupport.CurrentLanguage = SystemLanguage.English;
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
        System.Reflection.FieldInfo f = Scenes.Field(owner.GetType(), name);
        if (f == null) throw new ArgumentException(name);
        return (T)f.GetValue(owner);
    }

    /// <summary>Whether a page of the scene's canvas, the menu's or the level's, is shown.</summary>
    protected static bool Page(int page)
    {
        CanvSwitch canvas = CanvSwitchGame.Instance ? CanvSwitchGame.Instance : CanvSwitch.Instance;
        return Field<GameObject[]>(canvas, "pages")[page].activeSelf;
    }

    protected static bool Active(object owner, string field)
    {
        return Field<GameObject>(owner, field).activeSelf;
    }

    protected static string Gold
    {
        get { return SavingManager.getData(1, "gold"); }
    }
}
