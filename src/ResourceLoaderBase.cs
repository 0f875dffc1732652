/*
 * Abstract base for asset loaders. _resourceContainer caches loaded assets by path.
 * IsAlreadyInMemory and GetAsset read only that cache, and subclasses supply loading and
 * unloading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class ResourceLoaderBase : MonoBehaviour {
    protected Dictionary<string ,Object> _resourceContainer = new Dictionary<string , Object>();


    //虚函数可以任意重写
    public virtual void Init(){
        
        
    }

    /// <summary>
    /// By default this only waits one frame and loads nothing.
    /// </summary>
    public virtual IEnumerator PrepareLoadAsset(string path, ResourceScope rt = ResourceScope.All){

        yield return null;
    }
    public abstract T LoadAssetToMemory<T>(string path , ResourceScope rt = ResourceScope.All) where T : Object;                           // 加载资源
    public abstract IEnumerator LoadAssetAsyncToMemory(string path, ResourceScope rt = ResourceScope.All);                                 // 异步加载
    public virtual bool IsAlreadyInMemory(string path){

        return _resourceContainer.ContainsKey(path);

    }
    public virtual T GetAsset<T>(string path) where T : Object                                          // 获得资源
    {
        // A path not yet cached logs an error and returns null; a cached asset of another type
        // also gives null through the as cast.
        if(!_resourceContainer.ContainsKey(path)){
            Debug.LogError("Asset is not prepare : " + path);
            return null;
        }

        return _resourceContainer[path] as T;

    }
    public abstract void UnloadAsset(string path, bool unloadAllLoadedObjects);                                                 // 销毁资源
    public abstract void UnloadAllAssets();                                                 // 销毁资源
    public virtual void RecoverMemory(){
        // Assets still held in _resourceContainer stay referenced, so this does not free them.
        Resources.UnloadUnusedAssets();
    }

}
