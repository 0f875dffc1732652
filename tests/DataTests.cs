/*
 * Checks the prototype tables and ResourceManagerCenter once a launch has brought them up. The
 * table test reads the last key of each table, and the first key of the level-task table, and
 * expects null one key past the end. The resource test writes text files into Resources/Data
 * beside the test binaries and follows them through several steps: scoped loads, the name-keyed
 * cache, unloads, a retry after a missing file appears, coroutine loads and a reset by Init.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The tables and the resource manager, as the startup scene brings them up.</summary>
public class DataTests : GameTest
{
    [Fact]
    public void EveryTableAnswersItsFirstAndLastRow()
    {
        Launch();
        PrototypeManagerCenter data = PrototypeManagerCenter.instance;
        // Keys start at 0. Level tasks and level models end at 131, challenges at 149 and shop
        // prices at 7, and one key past the end gives null.
        Assert.Equal(0, data._pLevelTaskManager.GetItemByKey(0).GetPid());
        Assert.Equal(131, data._pLevelTaskManager.GetItemByKey(131).GetPid());
        Assert.Null(data._pLevelTaskManager.GetItemByKey(132));
        Assert.Equal(131, data._pLevelModelManager.GetItemByKey(131).GetPid());
        Assert.Null(data._pLevelModelManager.GetItemByKey(132));
        Assert.Equal(149, data._pLevelChallengeManager.GetItemByKey(149).GetPid());
        Assert.Null(data._pLevelChallengeManager.GetItemByKey(150));
        Assert.Equal(7, data._pShopItemPriceManager.GetItemByKey(7).GetPid());
        Assert.Null(data._pShopItemPriceManager.GetItemByKey(8));
        Assert.Equal("A plain wooden arrow.", data._pShopItemPriceManager.GetItemByKey(0).GetArrowInfo());
        Assert.Equal(3.5f, data._pShopItemPriceManager.GetItemByKey(4).GetWindDecreaseValue());
    }

    [Fact]
    public void ResourceManagerPrefixesByScopeCachesAndUnloads()
    {
        Launch();
        // Files placed here are what the TypeData scope loads, and the finally block deletes the
        // folder.
        string dataDir = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Data");
        Directory.CreateDirectory(dataDir);
        File.WriteAllText(Path.Combine(dataDir, "probe.txt"), "in the data folder");
        try
        {
            ResourceManagerCenter center = ResourceManagerCenter.instance;
            TextAsset probe = center.LoadAssetToMemory<TextAsset>("probe", ResourceScope.TypeData);
            Assert.Equal("in the data folder", probe.text);
            // The cache answers by name alone. Another scope, or an unload followed by a reload,
            // gives back the same object, while asking for another type gives null.
            Assert.Same(probe, center.LoadAssetToMemory<TextAsset>("probe", ResourceScope.TypeItem));
            Assert.Null(center.GetAsset<Texture>("probe"));
            center.UnloadAsset("probe");
            Assert.Null(center.GetAsset<TextAsset>("probe"));
            Assert.Same(probe, center.LoadAssetToMemory<TextAsset>("probe", ResourceScope.TypeData));
            // A load that finds no file caches nothing: once the file exists, the next load reads
            // it.
            Assert.Null(center.LoadAssetToMemory<TextAsset>("probe2", ResourceScope.TypeData));
            center.StartCoroutine(center.LoadAssetAsyncToMemory("probe2", ResourceScope.TypeData));
            Frames(2);
            File.WriteAllText(Path.Combine(dataDir, "probe2.txt"), "written later");
            Assert.Equal("written later", center.LoadAssetToMemory<TextAsset>("probe2", ResourceScope.TypeData).text);

            // A table file loads by path with no scope, and it is cached two frames after the
            // coroutine starts.
            IEnumerator load = center.LoadAssetAsyncToMemory("package_data_prototype/P_LevelTask");
            center.StartCoroutine(load);
            Frames(2);
            Assert.StartsWith("pid\t", center.GetAsset<TextAsset>("package_data_prototype/P_LevelTask").text);

            center.UnloadAllAssets();
            Assert.Null(center.GetAsset<TextAsset>("probe"));
            center.Init();
            Assert.Equal("in the data folder", center.LoadAssetToMemory<TextAsset>("probe", ResourceScope.TypeData).text);
        }
        finally
        {
            Directory.Delete(dataDir, true);
        }
    }
}
