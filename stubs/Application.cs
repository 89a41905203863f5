// Stand-in for Unity's Application, PlayerPrefs and Resources: the data folder, the preferences
// file kept there, and text assets read from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English, French, German, Russian, Spanish }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>Where saved data is kept; settable, so each test can have its own.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d-game");

        /// <summary>The machine's UI language, English where the enum does not name it.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string language = (culture.IsNeutralCulture ? culture : culture.Parent).EnglishName;
                SystemLanguage result;
                return Enum.TryParse(language, out result) ? result : SystemLanguage.English;
            }
        }

        /// <summary>Every address opened, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static event Action quitting;

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            if (quitting != null) quitting();
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> prefs;
        private static string folder;

        private static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> values
        {
            get
            {
                if (prefs == null || folder != Application.persistentDataPath)
                {
                    folder = Application.persistentDataPath;
                    prefs = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        /// <summary>
        /// A key stored by SetString with non-numeric text makes int.Parse throw here; Unity gives
        /// 0.
        /// </summary>
        public static int GetInt(string key) { string v; return values.TryGetValue(key, out v) ? int.Parse(v) : 0; }
        public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        /// <summary>
        /// Writes the file on every call, unlike Unity, which keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            values[key] = value;
            Directory.CreateDirectory(folder);
            File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>A text asset from Resources/path.xml beside the program, or null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }

        public static T[] FindObjectsOfTypeAll<T>()
        {
            return Engine.Components.OfType<T>().ToArray();
        }
    }
}
