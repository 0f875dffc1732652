/*
 * Unity component that creates the four table managers, publishes itself through a static
 * instance, and builds each table's package path from a shared prefix.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrototypeManagerCenter : MonoBehaviour
{
    public static PrototypeManagerCenter instance;
    public ShopItemPriceDataManager _pShopItemPriceManager;

    public LevelTaskDataManager _pLevelTaskManager;

    public LevelModelDataManager _pLevelModelManager;

    public LevelChallengeDataManager _pLevelChallengeManager;

    private ResourceLoaderBase _resourceLoader;

    //包路径
    private const string packPrefix = "package_data_prototype/";

    private System.Collections.Generic.List<string> _pathList
        = new System.Collections.Generic.List<string>();

    /// <summary>
    /// All four managers are constructed and their paths recorded before any InitHashData runs. For
    /// example, the shop path becomes "package_data_prototype/P_ShopItemPrice".
    /// </summary>
    public void InitRunTimeData()
    {
        // Set first, so code reached during the loads below can already see this object through
        // instance.
        instance = this;
        _pShopItemPriceManager = new ShopItemPriceDataManager();
        _pathList.Add(packPrefix + _pShopItemPriceManager.GetNdbName());
        _pLevelTaskManager = new LevelTaskDataManager();
        _pathList.Add(packPrefix + _pLevelTaskManager.GetNdbName());
        _pLevelModelManager = new LevelModelDataManager();
        _pathList.Add(packPrefix + _pLevelModelManager.GetNdbName());
        _pLevelChallengeManager = new LevelChallengeDataManager();
        _pathList.Add(packPrefix + _pLevelChallengeManager.GetNdbName());
        // Indexes are built in shop, task, model, challenge order. None of these calls reads
        // another manager's data.
        _pShopItemPriceManager.InitHashData();
        _pLevelTaskManager.InitHashData();
        _pLevelModelManager.InitHashData();
        _pLevelChallengeManager.InitHashData();
    }

    public System.Collections.IEnumerator PrepareData(string path)
    {
        // Yields the result of PrepareLoadAsset, so a coroutine running this waits on that load
        // before continuing.
        yield return ResourceManagerCenter.instance.PrepareLoadAsset(path);
    }
}
