/*
 * Persistent singleton front end for asset loading. Awake publishes the instance, keeps the object
 * across scene loads and calls Init. Init creates a child object carrying a MyResourceLoader and
 * initializes it, then adds and initializes a PrototypeManagerCenter. The other methods forward to
 * that loader, checking its cache first so a loaded path is not read again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourceManagerCenter : MonoBehaviour {

  public static ResourceManagerCenter instance;
  private ResourceLoaderBase _resourceLoader;
  
  void Awake(){
    instance = this;
    DontDestroyOnLoad(this.gameObject);
    Init();
  }

    /// <summary>
    /// Each call adds another loader child and another PrototypeManagerCenter; the field keeps only
    /// the newest loader.
    /// </summary>
    public void Init(){
        GameObject assetLoaderGo = new GameObject("ResourceLoaderBase");
        _resourceLoader = assetLoaderGo.AddComponent<MyResourceLoader>();
        _resourceLoader.Init();
        assetLoaderGo.transform.parent = this.transform;

        PrototypeManagerCenter prototypeManagerCenter = this.gameObject.AddComponent<PrototypeManagerCenter>();
        prototypeManagerCenter.InitRunTimeData();
    }

    //只下载，不读取
    public IEnumerator PrepareLoadAsset(string path){
        // Runs the loader's coroutine on this component, so the caller waits until it finishes.
        yield return StartCoroutine(_resourceLoader.PrepareLoadAsset(path));
    }
    //加载进内存里来，返回值是T
    public T LoadAssetToMemory<T>(string path , ResourceScope rs = ResourceScope.All) where T : Object{
  	// The cache key is the path alone, so an asset cached under one scope is returned for any
  	// scope.
  	if(!_resourceLoader.IsAlreadyInMemory(path)){       //直接调接口也可
            return _resourceLoader.LoadAssetToMemory<T>(path, rs);
        }    
        return  _resourceLoader.GetAsset<T>(path);
        

    }
    //异步加载进内存里来
    public IEnumerator LoadAssetAsyncToMemory(string path,ResourceScope rs = ResourceScope.All){
        // Nothing is returned; once this finishes, read the asset with GetAsset.
        if(!_resourceLoader.IsAlreadyInMemory(path)){       //直接调接口也可
            yield return StartCoroutine(_resourceLoader.LoadAssetAsyncToMemory(path, rs));
        }    
        
    }

    public T GetAsset<T>(string path) where T : Object {
        return _resourceLoader.GetAsset<T>(path);
    }
    public void UnloadAsset(string path , bool unloadAllLoadedObjects = false){
        _resourceLoader.UnloadAsset(path , unloadAllLoadedObjects);
    }

    public void UnloadAllAssets()
    {
        _resourceLoader.UnloadAllAssets();
    }
    public void UnloadUnusedAssets()
    {
        _resourceLoader.RecoverMemory();

    }
}
