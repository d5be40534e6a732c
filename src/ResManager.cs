/*
 * Each loader reaches Addressables by one of three routes: LoadObjRun and LoadObjByType pass the
 * asset to a callback and release the handle right after; LoadObjRunWithPool and LoadObjsRun keep
 * the asset in LoadPools and the handle in PoolHandles; InsObj instantiates through Addressables.
 * GetObject and InsObjCheckLoad only read the pool, so they work only after a pooled load for that
 * key has completed and before the next Clear. Scene loads return their handle or pass the loaded
 * Scene to a callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Static wrappers over Addressables. LoadPools caches loaded objects by key until Clear, which
/// runs on every level load; the pool's load handles are released there too.
/// </summary>
public class ResManager
{
    private static ResManager instance;
    /// <summary>
    /// Created on first access; its only instance member is GetObject, which reads static state.
    /// </summary>
    public static ResManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ResManager();
            }
            return instance;
        }
    }
    private static Dictionary<string, Object> LoadPools = new Dictionary<string, Object>();
    private static List<AsyncOperationHandle> PoolHandles = new List<AsyncOperationHandle>();

    public delegate void LoadObj<T>(T obj);

    /// <summary>
    /// Assets already handed out from the pool may be unloaded once their handles are released
    /// here.
    /// </summary>
    public static void Clear()
    {
        LoadPools.Clear();
        foreach (var handle in PoolHandles)
        {
            Addressables.Release(handle);
        }
        PoolHandles.Clear();
    }

    /// <summary>
    /// 获得对象，只能在LoadByName使用过后才可以使用
    /// </summary>
    /// <param name="name">资源名称</param>
    /// <returns></returns>
    public Object GetObject(string name)
    {
        if (LoadPools.ContainsKey(name))
        {
            return LoadPools[name];
        }
        else
        {
            Debug.LogError(name + "did not loaded");
            return null;
        }
    }
    //根据名字加载资源
    public static void LoadObjRun<T>(string key, LoadObj<T> run = null)
    {
        Addressables.LoadAssetAsync<T>(key).Completed += (AsyncOperationHandle<T> obj) =>
          {
              // Nothing here keeps the asset loaded after the callback returns, so the callback is
              // the place to use it.
              run?.Invoke(obj.Result);
              Addressables.Release(obj);
          };
    }
    //根据名字加载资源,会存储在pool中
    public static void LoadObjRunWithPool(string key, LoadObj<Object> run = null)
    {
        if (LoadPools.ContainsKey(key))
        {
            run?.Invoke(LoadPools[key]);
        }
        else
        {
            Addressables.LoadAssetAsync<Object>(key).Completed += (AsyncOperationHandle<Object> obj) =>
             {
                 // Two requests for a key that is still loading both start a load; the second
                 // result is not pooled, but both handles are kept and released by Clear.
                 if (!LoadPools.ContainsKey(key))
                 {
                     LoadPools.Add(key, obj.Result);
                 }
                 run?.Invoke(obj.Result);
                 PoolHandles.Add(obj);
             };
        }
    }
    //根据名字加载资源
    public static void LoadObjByType<TObject>(string key, LoadObj<TObject> run = null)
    {
        Addressables.LoadAssetAsync<TObject>(key).Completed += (AsyncOperationHandle<TObject> obj) =>
          {
              run?.Invoke(obj.Result);
              Addressables.Release(obj);
          };
    }

    //根据多个名字加载资源
    public static void LoadObjsRun(List<string> keys, Action run = null)
    {
        // Only keys[0] is checked: if it is pooled, run is invoked at once and none of the keys
        // are loaded.
        if (keys.Count > 0 && LoadPools.ContainsKey(keys[0]))
        {
            run?.Invoke();
        }
        else
        {
            Addressables.LoadAssetsAsync<Object>(keys, null, Addressables.MergeMode.Union).Completed += (AsyncOperationHandle<IList<Object>> obj) =>
             {
                 for (int i = 0; i < obj.Result.Count; i++)
                 {
                     // Pairs result i with keys[i] and keeps any existing pool entry for a key.
                     if (!LoadPools.ContainsKey(keys[i]))
                     {
                         LoadPools.Add(keys[i], obj.Result[i]);
                     }
                 }
                 run?.Invoke();
                 PoolHandles.Add(obj);
             };
        }
    }
    //根据路径加载资源,实例化
    public static void InsObj(string key, LoadObj<GameObject> run = null)
    {
        // The handle is not kept, so Clear does not release these instances.
        Addressables.InstantiateAsync(key).Completed += (AsyncOperationHandle<GameObject> obj) =>
         {
             run?.Invoke(obj.Result);
         };
    }
    //根据路径加载资源,实例化
    public static void InsObj(string key, Transform parent, LoadObj<GameObject> run = null)
    {
        Addressables.InstantiateAsync(key, parent).Completed += (AsyncOperationHandle<GameObject> obj) =>
        {
            run?.Invoke(obj.Result);
        };
    }
    //提前加载必要资源,适用内存较大的资源
    public static GameObject InsObjCheckLoad(string key)
    {
        if (LoadPools.ContainsKey(key))
        {
            // Synchronous clone of a pooled asset; the as cast gives null if the pooled object is
            // not a GameObject.
            return Object.Instantiate(LoadPools[key]) as GameObject;
        }
        Debug.LogError(key + "=>did not be load");
        return null;
    }
    //加载场景
    public static AsyncOperationHandle LoadSceneRun(string key)
    {
        // A call with only a key binds to this overload, since C# prefers the one that needs no
        // optional argument.
        return Addressables.LoadSceneAsync(key);
    }

    public static void LoadSceneRun(string key, LoadObj<Scene> run = null)
    {
        Addressables.LoadSceneAsync(key).Completed += (AsyncOperationHandle<SceneInstance> obj) =>
         {
             run?.Invoke(obj.Result.Scene);
         };
    }

    /// <summary>
    /// Returns the typed handle so a caller can follow progress and subscribe to Completed, as
    /// GameController does.
    /// </summary>
    public static AsyncOperationHandle<SceneInstance> LoadSceneRunAsyn(string key)
    {
        return Addressables.LoadSceneAsync(key);       
    }
    
}
