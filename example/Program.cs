using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host: builds the scene named on the command line (menu, intro or level_NN), runs
/// the frame loop, and takes a line at a time from standard input, each followed by one frame:
///   Type.method [arg]         a click on a public method of the scene's component
///   wait S                    runs the loop for S seconds
///   key K                     presses a key (Escape) for one frame
///   set Type.field value      drags a slider to value
///   show Type.field           prints the field as the screen shows it
///   data I key                prints SavingManager.getData(I, key)
/// No store is reached: a purchase or restore is answered "not paid".
/// </summary>
public static class Program
{
    static bool quit;

    public static void Main(string[] args)
    {
        Application.quitting += () => quit = true;
        Scenes.Start(args.Length > 0 ? args[0] : "menu");
        Engine.Run(60);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                Do(line.Trim().Split(' ', 2));
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("bad line: " + line + " (" + e.Message + ")");
            }
            Engine.Run(1);
        }
    }

    static void Do(string[] words)
    {
        string arg = words.Length > 1 ? words[1].Trim() : null;
        switch (words[0])
        {
            case "wait":
                Engine.Run((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime));
                return;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(arg));
                return;
            case "data":
                string[] data = arg.Split(' ');
                Console.WriteLine(SavingManager.getData(int.Parse(data[0]), data[1]));
                return;
            case "show":
            case "set":
                string[] target = arg.Split(' ', 2);
                object owner;
                FieldInfo field = Find(target[0], out owner);
                if (field == null) return;
                if (words[0] == "show") Console.WriteLine(target[0] + ": " + Show(field.GetValue(owner)));
                else ((Slider)field.GetValue(owner)).value = float.Parse(target[1], CultureInfo.InvariantCulture);
                return;
        }
        Click(words[0], arg);
    }

    static void Click(string name, string arg)
    {
        string method = name.Substring(name.IndexOf('.') + 1);
        if (method == "restoreCompleted" || method.StartsWith("buyGld") || method.StartsWith("failPurchase")
            || method.StartsWith("buy") && method.EndsWith("Action"))
        {
            Console.WriteLine("the store answered: not paid");
            return;
        }
        Component c = Component(name);
        MethodInfo m = c == null ? null : c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
        if (m == null || m.GetParameters().Length != (arg == null ? 0 : 1))
        {
            Console.WriteLine("no such click: " + name + (arg == null ? "" : " " + arg));
            return;
        }
        object[] args = arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
        m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, CultureInfo.InvariantCulture);
        if (method == "setupEventPurchaseIndicator" || method == "setupEventRestoreIndicator")
        {
            Console.WriteLine("the store answered: not paid");
            MenuGame.Instance.stopPurchaseIndicator();
        }
    }

    static object Convert(string arg, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, arg);
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static Component Component(string name)
    {
        string type = name.Split('.')[0];
        return Engine.Components.FirstOrDefault(c => c.GetType().Name == type);
    }

    static FieldInfo Find(string name, out object owner)
    {
        owner = Component(name);
        FieldInfo field = owner == null ? null : Scenes.Field(owner.GetType(), name.Substring(name.IndexOf('.') + 1));
        if (field == null) Console.WriteLine("no such field: " + name);
        return field;
    }

    static string Show(object value)
    {
        if (value is Text text) return text.text;
        if (value is LangText lang) return lang.GetComponent<Text>().text;
        if (value is Slider slider) return slider.value.ToString(CultureInfo.InvariantCulture);
        if (value is Button button) return button.interactable ? "interactable" : "locked";
        if (value is AudioSource audio) return audio.isPlaying ? "playing" : "stopped";
        if (value is GameObject go) return go.activeSelf ? "active" : "inactive";
        if (value is GameObject[] all) return "active: " + string.Join(" ", Enumerable.Range(0, all.Length).Where(i => all[i].activeSelf));
        if (value is Array array) return string.Join(" | ", array.Cast<object>().Select(Show));
        return value == null ? "null" : value.ToString();
    }
}
