using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loader backed by Resources.Load; each ResourceScope maps to a folder prefix under Resources that
/// is prepended to the requested path.
/// </summary>
public class MyResourceLoader : ResourceLoaderBase {

    private static IDictionary<ResourceScope, string> _prefixContainer = new Dictionary<ResourceScope, string>();

    public MyResourceLoader()
    {
        
    }

    public override void Init()
    {
        base.Init();

        // The map is static, so a second Init in the same process starts it afresh.
        _prefixContainer.Clear();
        _prefixContainer.Add(ResourceScope.All, "/");
        _prefixContainer.Add(ResourceScope.TypeData, "Data/");
        _prefixContainer.Add(ResourceScope.TypeAtlas, "Atlas/");
        _prefixContainer.Add(ResourceScope.TypeUI, "UI/");
        _prefixContainer.Add(ResourceScope.TypeEffect, "Effect/");
        _prefixContainer.Add(ResourceScope.TypeItem, "Item/");
        _prefixContainer.Add(ResourceScope.TypeTexture, "Texture/");

    }

    public override T LoadAssetToMemory<T>(string path, ResourceScope rs = ResourceScope.All)
    {
        if (!_prefixContainer.ContainsKey(rs))
        {
            Debug.LogError("资源路径错误");
            return null;
            
        }
        // Example: path "Bow" with TypeItem loads "Item/Bow".
        string finalPath = _prefixContainer[rs] + path;
        Debug.Log("finalPath = " + finalPath);

        Object asset = Resources.Load(finalPath);
        // Cached under the unprefixed path, so the same name in two scopes shares one entry; a
        // missing asset is not cached, so a later load tries again.
        if (asset != null)
            _resourceContainer[path] = asset;
        return asset as T;
    }

    public override IEnumerator LoadAssetAsyncToMemory(string path, ResourceScope rs)
    {
        // No key check here, so an unmapped scope throws KeyNotFoundException instead of logging.
        ResourceRequest rr = Resources.LoadAsync(_prefixContainer[rs] + path);
        while (!rr.isDone)
        {
            yield return null;
        }
        // A load that found nothing is not cached, so it does not count as in memory.
        if (rr.asset != null)
            _resourceContainer[path] = rr.asset;
    }

    public override void UnloadAsset(string path,bool unloadAllLoadedObjects)
    {
        if (!_resourceContainer.ContainsKey(path))
        {
            Debug.LogError("欲卸载的资源并不存在" + path);
            return;
        }
        _resourceContainer.Remove(path);

    }

    public override void UnloadAllAssets()
    {
        _resourceContainer.Clear();
        RecoverMemory();
    }

}
