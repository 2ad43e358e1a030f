/*
 * These tests check the data tables that ResourceLoader reads when the scene loads: the bundled
 * values first, then how a table saved under persistentDataPath takes over on the next load.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ResourceLoaderTest : GameTest
{
    [Fact]
    public void LoadsTheBundledTables()
    {
        ResourceLoader loader = ResourceLoader.Instance;

        Assert.Equal(10, loader.componentConfigData.Count);
        Assert.Equal("dress", loader.GetComponentConfig("C00002").componentName);
        Assert.Equal(5, loader.GetComponentConfig("C00002").componentPriority);
        Assert.Equal("dress_3_s", loader.GetComponentDetailConfig("CD0203").smallCDPath);
        Assert.Equal(1, loader.GetComponentDetailConfig("CD0203").componentLock);
        // There are eight characters, and only the first two start unlocked.
        Assert.Equal(new[] { 0, 0, 1, 1, 1, 1, 1, 1 }, loader.GetCharacterConfigs().ConvertAll(x => x.characterLock));
        Assert.Equal(new[] { "CD0101", "CD0201", "CD0401" }, loader.GetCharacterDetailConfigs("CH01").ConvertAll(x => x.componentDetailID));
    }

    [Fact]
    public void ASavedTableWinsOverTheBundledOne()
    {
        // The saved table has a single row, with ComponentLayer set to 7. After Restart, the
        // loader holds only that row: a saved table replaces the bundled one rather than merging
        // with it.
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "ComponentConfigData.txt"), new[] { "ComponentID\tComponentName\tComponentLayer\tComponentLock", "C00002\tdress\t7\t1" });
        ResourceLoader.Instance.GetCharacterConfigs()[2].characterLock = 0;
        // An in-memory change to the locks is written out, and after the restart it is read back
        // as the third character unlocked.
        ResourceLoader.Instance.SaveCharacterConfigData();

        Restart();

        Assert.Equal(7, Assert.Single(ResourceLoader.Instance.componentConfigData).componentPriority);
        Assert.Equal(new[] { 0, 0, 0, 1, 1, 1, 1, 1 }, ResourceLoader.Instance.GetCharacterConfigs().ConvertAll(x => x.characterLock));
    }
}
