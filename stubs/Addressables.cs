// Stand-in for Unity's Addressables package (handles, SceneInstance, Addressables) and the
// SceneManagement Scene. Operations complete in the frame step of a later frame; assets and
// instances are built from the view files (see Views.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
        internal SceneInstance(Scene scene)
        {
            Scene = scene;
        }

        public Scene Scene { get; }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    /// <summary>
    /// A class here; Addressables' handles are structs.
    /// </summary>
    public class AsyncOperationHandle
    {
        internal AsyncOperationHandle()
        {
        }

        public bool IsDone { get; internal set; }
        /// <summary>
        /// Only 0 or 1 here, so a progress display jumps from 0% to 100%; Addressables reports
        /// fractions while loading.
        /// </summary>
        public float PercentComplete => IsDone ? 1f : 0f;
    }

    public class AsyncOperationHandle<TObject> : AsyncOperationHandle
    {
        Action<AsyncOperationHandle<TObject>> completed;

        internal AsyncOperationHandle()
        {
        }

        public TObject Result { get; private set; }

        // A handler added after completion runs at once.
        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                if (IsDone)
                {
                    EngineLoop.Guard(() => value(this));
                }
                else
                {
                    completed += value;
                }
            }
            remove => completed -= value;
        }

        internal void Finish(TObject value)
        {
            Result = value;
            IsDone = true;
            Action<AsyncOperationHandle<TObject>> all = completed;
            completed = null;
            foreach (Action<AsyncOperationHandle<TObject>> handler in all?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                EngineLoop.Guard(() => handler(this));
            }
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public enum MergeMode
        {
            Union
        }

        // Builds view key (named key) under parent, live, when the operation completes.
        public static AsyncOperationHandle<GameObject> InstantiateAsync(string key, Transform parent = null)
        {
            return Later(() => Views.Build(key, parent ? parent : null, true));
        }

        // The view built as an asset (not live); an unknown key logs an error and gives null.
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(string key)
        {
            return Later(() => Asset<TObject>(key));
        }

        // One result per key, in key order.
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(IEnumerable keys, Action<TObject> callback, MergeMode mode)
        {
            // The merge mode is ignored here, and an unknown key adds a null entry with a logged
            // error; Addressables applies the mode to the keys' locations, and an unknown key
            // fails the operation.
            List<string> keyList = keys.Cast<object>().Select(k => k.ToString()).ToList();
            return Later<IList<TObject>>(() =>
            {
                List<TObject> assets = keyList.Select(Asset<TObject>).ToList();
                foreach (TObject asset in assets)
                {
                    EngineLoop.Guard(() => callback?.Invoke(asset));
                }
                return assets;
            });
        }

        // Single mode: replaces the scene with what EngineLoop.SceneBuilders[key] builds.
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(string key)
        {
            return Later(() =>
            {
                EngineLoop.LoadScene(key);
                return new SceneInstance(new Scene());
            });
        }

        /// <summary>
        /// Does nothing here; Addressables releases the handle and lowers its asset's reference
        /// count.
        /// </summary>
        public static void Release<TObject>(AsyncOperationHandle<TObject> handle)
        {
        }

        public static void Release(AsyncOperationHandle handle)
        {
        }

        static AsyncOperationHandle<T> Later<T>(Func<T> make)
        {
            AsyncOperationHandle<T> handle = new AsyncOperationHandle<T>();
            EngineLoop.AddPending(null, () =>
            {
                T result = make();
                handle.Finish(result);
            });
            return handle;
        }

        static TObject Asset<TObject>(string key)
        {
            if (!typeof(TObject).IsAssignableFrom(typeof(GameObject)))
            {
                Debug.LogError("Addressables: no " + typeof(TObject).Name + " for key '" + key + "'");
                return default;
            }
            if (!Views.Exists(key))
            {
                Debug.LogError("Addressables: no asset for key '" + key + "'");
                return default;
            }
            return (TObject)(object)Views.Build(key, null, false);
        }
    }
}
