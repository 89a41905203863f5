/*
 * Builds each loaded scene by reflection. Start hooks Build, Build makes one object per root
 * script, and Add, Fill and Make recurse through serialized fields, giving each field its own new
 * object (or array of objects) plus its companion components from besides. All objects stay
 * inactive until the whole scene is wired. Then those not hidden are switched on, so each script's
 * Awake already sees its fields set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes as their scene files would: the scripts' objects, every serialized
/// field filled with an object of its own, and the components each script looks up on itself.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Roots of the menu scene. Objects are switched on in the order they were made, so each root
    /// comes before its own field objects.
    /// </summary>
    static readonly Type[] menu =
    {
        typeof(MenuGame), typeof(LocalizationSupport), typeof(UpgradeManager), typeof(AdsManager), typeof(AudioManager),
        typeof(CanvSwitch), typeof(LangSelection), typeof(QualityCheck), typeof(GameService), typeof(InfoPopup),
        typeof(SkyFog), typeof(NewLevel), typeof(GoalsManager), typeof(MapsManager), typeof(CameraFollowMenu),
        typeof(UpdateStatus), typeof(gold_scores), typeof(UpgradePopup), typeof(ball_selection),
        typeof(SettingsSelection), typeof(LoadManager)
    };

    static readonly Type[] level =
    {
        typeof(MenuInGame), typeof(LocalizationSupport), typeof(CanvSwitchGame), typeof(AdsManager), typeof(AudioManager),
        typeof(AudioEnemyManager), typeof(gold_scores), typeof(Anim_Start_Control), typeof(canv_control), typeof(LoadManager)
    };

    static readonly Type[] intro = { typeof(Anim_Intro_Control), typeof(SkyFogIntro), typeof(LoadManager) };

    // How many entries each array has: as many as the code indexes.
    static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
    {
        ["AudioManager.sounds"] = 14, ["AudioManager.inGameSounds"] = 3, ["AudioManager.gold"] = 3,
        ["AudioManager.pl_break"] = 2, ["AudioManager.rock_break"] = 2, ["AudioEnemyManager.gold"] = 3,
        ["UpgradeManager.sprites"] = 4, ["AdsManager.sprites"] = 2, ["Anim_Intro_Control.cinemachine_cam"] = 18,
        ["Anim_Intro_Control.rocks_fall"] = 3, ["Anim_Start_Control.rocks"] = 3, ["AnimDisable.animChild"] = 2,
        ["CanvSwitch.pages"] = 42, ["CanvSwitchGame.pages"] = 13, ["GoalsManager.goal_text"] = 40,
        ["GoalsManager.goal_state"] = 40, ["ball_selection.balls"] = 4, ["ball_selection.upgrade_blocks"] = 5,
        ["UpdateStatus.counts"] = 3, ["UpdateStatus.owned"] = 2, ["SettingsSelection.lighting"] = 3,
        ["SettingsSelection.visibility"] = 3, ["SettingsSelection.control"] = 2
    };

    // What a script, or the object in a field, has beside it on its own object.
    static readonly Dictionary<string, Type[]> besides = new Dictionary<string, Type[]>
    {
        ["ButtonTimer"] = new[] { typeof(Text) }, ["LangText"] = new[] { typeof(Text) },
        ["AnimDisable"] = new[] { typeof(Animator), typeof(CanvasGroup) }, ["canv_control"] = new[] { typeof(Animator) },
        ["Anim_Start_Control"] = new[] { typeof(Animator) }, ["Anim_Intro_Control"] = new[] { typeof(Animator), typeof(AudioSource) },
        ["Anim_Start_Control.canv_text"] = new[] { typeof(AnimDisable) }, ["Anim_Start_Control.canv_skip"] = new[] { typeof(AnimDisable) },
        ["MenuGame.try_for_free"] = new[] { typeof(Animator) }, ["MenuGame.try_for_free_upg"] = new[] { typeof(Animator) }
    };

    // Objects, and components, the scene has switched off until the scripts turn them on.
    static readonly string[] hidden =
    {
        "CanvSwitch.pages", "CanvSwitchGame.pages", "MenuGame.try_for_free", "MenuGame.try_for_free_upg",
        "MenuGame.player_enemy_color", "InfoPopup.popup", "UpdateStatus.owned", "MenuGame.blockInput"
    };

    /// <summary>Has every scene that a script loads built here, then loads the first one.</summary>
    public static void Start(string name)
    {
        // Removing before adding keeps a single Build handler if Start runs twice. The handler
        // stays attached, so scenes later loaded through LoadManager are built too.
        SceneManager.sceneLoaded -= Build;
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene(name);
    }

    static void Build(Scene scene)
    {
        Type[] roots = scene.name == "menu" ? menu : scene.name == "intro" ? intro : level;
        List<GameObject> shown = new List<GameObject>();
        // Each root is created marked for activation and filled completely, and only then
        // activated below; activating earlier would wake scripts whose fields were still null.
        foreach (Type type in roots) Add(New(type.Name, shown, true), type, type.Name, shown);
        foreach (GameObject go in shown) go.SetActive(true);
    }

    /// <summary>A field of the type or of a base type, private ones too, or null.</summary>
    public static FieldInfo Field(Type type, string name)
    {
        FieldInfo field = null;
        // GetField with NonPublic skips private fields of base types, so the walk climbs:
        // CanvSwitchGame.pages is found on CanvSwitch at the second step, and null comes back when
        // no type declares it.
        for (Type t = type; t != null && field == null; t = t.BaseType)
            field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return field;
    }

    static GameObject New(string name, List<GameObject> shown, bool show)
    {
        GameObject go = new GameObject(name);
        // Created inactive so added components do not wake until Build activates them; an object
        // kept out of shown stays off, as hidden requires.
        go.SetActive(false);
        if (show) shown.Add(go);
        return go;
    }

    static void AddBesides(GameObject go, string key, List<GameObject> shown)
    {
        if (besides.ContainsKey(key))
            foreach (Type beside in besides[key]) Add(go, beside, beside.Name, shown);
    }

    static Component Add(GameObject go, Type type, string key, List<GameObject> shown)
    {
        AddBesides(go, type.Name, shown);
        // Type name first, then the field key when it differs: the key
        // Anim_Start_Control.canv_text adds an AnimDisable, whose own entry brings an Animator and
        // a CanvasGroup.
        if (key != type.Name) AddBesides(go, key, shown);
        // Reuses a component of this type already on the object, so a type asked for by both
        // besides and the field is added once.
        Component c = Engine.Components.FirstOrDefault(had => had.gameObject == go && type.IsInstanceOfType(had)) ?? go.AddComponent(type);
        // Only the game's own scripts are filled; engine components such as Text keep their
        // defaults.
        if (type.Assembly == typeof(MenuGame).Assembly) Fill(c, shown);
        return c;
    }

    static void Fill(Component c, List<GameObject> shown)
    {
        // DeclaredOnly with the climb visits each field once, at its declaring type, stopping
        // before MonoBehaviour.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                string key = c.GetType().Name + "." + f.Name;
                // Hidden matches the concrete or the declaring type, while lengths uses the
                // concrete key only: CanvSwitchGame.pages gets 13 entries.
                bool show = !hidden.Contains(key) && !hidden.Contains(t.Name + "." + f.Name);
                Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!typeof(UnityEngine.Object).IsAssignableFrom(type)) continue;
                if (!f.FieldType.IsArray)
                {
                    // A hidden Behaviour still gets an active object but is disabled below; a
                    // hidden GameObject such as InfoPopup.popup stays inactive until a script
                    // activates it.
                    UnityEngine.Object made = Make(type, f.Name, key, shown, show || typeof(Behaviour).IsAssignableFrom(type));
                    if (!show && made is Behaviour behaviour) behaviour.enabled = false;
                    f.SetValue(c, made);
                    continue;
                }
                // An array missing from lengths gets one entry. Elements are named field plus
                // index, pages0 to pages41 for the menu, and elements of hidden arrays all stay
                // inactive.
                Array array = Array.CreateInstance(type, lengths.ContainsKey(key) ? lengths[key] : 1);
                for (int i = 0; i < array.Length; i++) array.SetValue(Make(type, f.Name + i, key, shown, show), i);
                f.SetValue(c, array);
            }
        }
    }

    static UnityEngine.Object Make(Type type, string name, string key, List<GameObject> shown, bool show)
    {
        // A GameObject field takes companions by its key, as MenuGame.try_for_free gets an
        // Animator.
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            GameObject go = New(name, shown, show);
            if (type != typeof(GameObject)) return Add(go, type, key, shown);
            AddBesides(go, key, shown);
            return go;
        }
        return (UnityEngine.Object)Activator.CreateInstance(type);
    }
}
