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

        // Dictionary.Add throws on a duplicate key and the map is static, so a second Init in the
        // same process throws here.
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
        // Cached under the unprefixed path, so the same name in two scopes collides; Add throws if
        // the path is already cached.
        _resourceContainer.Add(path,asset);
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
        // The asset is cached even when the load found nothing, so a failed load still counts as
        // in memory.
        _resourceContainer.Add(path, rr.asset);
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
