using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Saved game data: tables of string values by index (0 settings, 1 economy, 5 goals, 6 player
/// flags, 7 progress, 27-31 balls). The defaults come from Resources/SaveData, then the saved file
/// under Application.persistentDataPath, which saveData writes in the same format.
/// </summary>
public static class SavingManager
{
    private static Dictionary<int, Dictionary<string, string>> tables;
    private static string loadedFrom;

    private static string saveFile
    {
        get { return Path.Combine(loadedFrom, "SaveData.xml"); }
    }

    /// <summary>
    /// Loaded on first use, and again when the data folder changes.
    /// </summary>
    private static Dictionary<int, Dictionary<string, string>> data
    {
        get
        {
            if (tables == null || loadedFrom != Application.persistentDataPath)
            {
                loadedFrom = Application.persistentDataPath;
                tables = new Dictionary<int, Dictionary<string, string>>();
                readTables(((TextAsset)Resources.Load("SaveData")).text);
                if (File.Exists(saveFile))
                {
                    readTables(File.ReadAllText(saveFile));
                }
            }
            return tables;
        }
    }

    private static void readTables(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        foreach (XmlElement table in doc.GetElementsByTagName("table"))
        {
            foreach (XmlAttribute value in table.Attributes)
            {
                if (value.Name != "index")
                {
                    setData(intParse.ParseFast(table.GetAttribute("index")), value.Name, value.Value);
                }
            }
        }
    }

    /// <summary>
    /// A key the tables don't hold gives null.
    /// </summary>
    public static string getData(int index, string key)
    {
        Dictionary<string, string> table;
        string value = null;
        if (data.TryGetValue(index, out table))
        {
            table.TryGetValue(key, out value);
        }
        return value;
    }

    public static void setData(int index, string key, string value)
    {
        if (!data.ContainsKey(index))
        {
            data[index] = new Dictionary<string, string>();
        }
        data[index][key] = value;
    }

    /// <summary>
    /// The settings table, kept in plain text like the rest.
    /// </summary>
    public static string getDecData(int index, string key)
    {
        return getData(index, key);
    }

    public static void setDecData(int index, string key, string value)
    {
        setData(index, key, value);
    }

    public static void saveData()
    {
        XmlDocument doc = new XmlDocument();
        XmlElement root = doc.CreateElement("save");
        doc.AppendChild(root);
        foreach (KeyValuePair<int, Dictionary<string, string>> table in data)
        {
            XmlElement element = doc.CreateElement("table");
            element.SetAttribute("index", table.Key.ToString());
            foreach (KeyValuePair<string, string> value in table.Value)
            {
                element.SetAttribute(value.Key, value.Value);
            }
            root.AppendChild(element);
        }
        Directory.CreateDirectory(loadedFrom);
        doc.Save(saveFile);
    }
}
