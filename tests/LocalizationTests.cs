/*
 * Checks string lookup against the English.xml file in the Resources folder beside the test
 * binaries and against the code's own table. It covers label replacement on a scene load, a
 * language change from the saved setting, and errors for a bad name, a missing language or a
 * missing file. It also covers which text wins for duplicate ids. Two tests move or rewrite that
 * shared file and put it back in a finally block.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : GameTest
{
    static readonly string file = Path.Combine(AppContext.BaseDirectory, "Resources", "English.xml");

    // Labels whose text is an id are replaced; strings follow the chosen language.
    [Fact]
    public void StringsFollowTheLanguage()
    {
        // The label is made before the menu loads and kept across the load. Its text "Back" is a
        // string id, so the load replaces it with the entry from the code's table rather than the
        // file.
        Text label = new GameObject("label").AddComponent<Text>();
        label.text = "Back";
        UnityEngine.Object.DontDestroyOnLoad(label);
        Load("menu");
        Assert.Equal("返回", label.text);
        Assert.Equal("Your purchases have been restored:", LocalizationSupport.GetString("restoreInfo"));
        // Ids are matched case-sensitively: the lowercase form finds nothing and gives null.
        Assert.Null(LocalizationSupport.GetString("restoreinfo"));

        // The saved name in mixed case still selects Russian, and the strings are reloaded for it.
        SavingManager.setDecData(0, "lang", "rUSSIAN");
        LangSelection.Instance.selectedLanguage();
        Assert.Equal(SystemLanguage.Russian, LocalizationSupport.CurrentLanguage);
        Assert.True(LocalizationSupport.StringsLoaded);
        Assert.Equal("Ваши покупки восстановлены:", LocalizationSupport.GetString("restoreInfo"));
    }

    // A bad language name, a language the file lacks, and no file are errors.
    [Fact]
    public void LoadingFailsWithoutFileOrLanguage()
    {
        Assert.Contains("Language name is invalid", Assert.Throws<Exception>(() => LocalizationSupport.StringToLanguage("Klingon")).Message);
        LocalizationSupport.CurrentLanguage = SystemLanguage.German;
        Assert.Contains("(German) are not present", Assert.Throws<Exception>(LocalizationSupport.LoadStrings).Message);
        // A failed load leaves StringsLoaded false.
        Assert.False(LocalizationSupport.StringsLoaded);

        LocalizationSupport.CurrentLanguage = SystemLanguage.English;
        File.Move(file, file + ".moved");
        try
        {
            Assert.Contains("Could not load strings XML file", Assert.Throws<Exception>(LocalizationSupport.LoadStrings).Message);
        }
        finally
        {
            // The file is moved back even when an assertion fails, so later tests still find it.
            File.Move(file + ".moved", file);
        }
    }

    // A duplicate id keeps its first text, and the code's own table wins over the file.
    [Fact]
    public void FirstDuplicateAndCodeTableWin()
    {
        string kept = File.ReadAllText(file);
        // The file is replaced by a minimal one with two x entries and a Back entry, then restored
        // from the copy read above.
        File.WriteAllText(file, "<strings><English><string id=\"x\">one</string><string id=\"x\">two</string><string id=\"Back\">Back</string></English></strings>");
        try
        {
            LocalizationSupport.LoadStrings();
            Assert.Equal("one", LocalizationSupport.GetString("x"));
            Assert.Equal("返回", LocalizationSupport.GetString("Back"));
        }
        finally
        {
            File.WriteAllText(file, kept);
        }
    }
}
