/*
 * Checks that values saved under one persistentDataPath are absent under another path and are read
 * back once the first path is set again.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    // What is saved is read back by a fresh load of the data folder.
    [Fact]
    public void SavedValuesAreReadBackByAFreshLoad()
    {
        string saved = Application.persistentDataPath;
        SavingManager.setData(1, "gold", "1234");
        SavingManager.setDecData(0, "lang", "Russian");
        SavingManager.saveData();

        // An empty subfolder has no save file, so gold reads its default of 0.
        Application.persistentDataPath = Path.Combine(saved, "other");
        Assert.Equal("0", SavingManager.getData(1, "gold"));

        Application.persistentDataPath = saved;
        Assert.Equal("1234", SavingManager.getData(1, "gold"));
        Assert.Equal("Russian", SavingManager.getDecData(0, "lang"));
        // A key that was never set still reads its default, 28.
        Assert.Equal("28", SavingManager.getData(6, "pl_ball1"));
    }
}
