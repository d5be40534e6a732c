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
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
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
    public class AsyncOperationHandle
    {
        Action<AsyncOperationHandle> completed;
        internal object result;

        internal AsyncOperationHandle()
        {
        }

        public bool IsDone { get; private set; }
        public float PercentComplete => IsDone ? 1f : 0f;
        public object Result => result;

        public event Action<AsyncOperationHandle> Completed
        {
            add => Add(ref completed, value, this);
            remove => completed -= value;
        }

        internal void Finish(object value)
        {
            result = value;
            IsDone = true;
            Raise();
        }

        internal virtual void Raise()
        {
            Raise(ref completed, this);
        }

        // A handler added after completion runs at once.
        internal void Add<TH>(ref Action<TH> handlers, Action<TH> handler, TH handle)
        {
            if (IsDone)
            {
                EngineLoop.Guard(() => handler(handle));
            }
            else
            {
                handlers += handler;
            }
        }

        internal static void Raise<TH>(ref Action<TH> handlers, TH handle)
        {
            Action<TH> all = handlers;
            handlers = null;
            foreach (Action<TH> handler in all?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                EngineLoop.Guard(() => handler(handle));
            }
        }
    }

    public class AsyncOperationHandle<TObject> : AsyncOperationHandle
    {
        Action<AsyncOperationHandle<TObject>> completed;

        internal AsyncOperationHandle()
        {
        }

        public new TObject Result => result is TObject t ? t : default;

        public new event Action<AsyncOperationHandle<TObject>> Completed
        {
            add => Add(ref completed, value, this);
            remove => completed -= value;
        }

        internal override void Raise()
        {
            base.Raise();
            Raise(ref completed, this);
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public enum MergeMode
        {
            None,
            UseFirst,
            Union,
            Intersection
        }

        // Builds view key (named key) under parent, live, when the operation completes.
        public static AsyncOperationHandle<GameObject> InstantiateAsync(string key, Transform parent = null)
        {
            return Later(() => Views.Build(key, parent ? parent : null, true));
        }

        // The view built as an asset (not live), or a blank placeholder object named key.
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(string key)
        {
            return Later(() => Asset<TObject>(key));
        }

        // One result per key, in key order.
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(IEnumerable keys, Action<TObject> callback, MergeMode mode)
        {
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
                return new SceneInstance(new Scene(key));
            });
        }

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
            GameObject go = Views.Exists(key) ? Views.Build(key, null, false) : new GameObject(key, false);
            return (TObject)(object)go;
        }
    }
}
