// Stand-in for Unity's GameObject: a named node with components, active state, Find by name and
// SendMessage (an error when no method receives it, unless DontRequireReceiver), with
// SendMessageOptions. Every GameObject's transform is a RectTransform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // Live objects are in the scene: updated, found by Find. View assets are not live.
        internal readonly bool isLive;
        internal bool kept;
        bool active = true;
        readonly Transform tr;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            isLive = live;
            // This is a RectTransform even outside any canvas; Unity gives a new GameObject a
            // plain Transform.
            tr = new RectTransform();
            tr.gameObject = this;
            components.Add(tr);
            if (live)
            {
                EngineLoop.live.Add(this);
            }
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (tr.parent is null || tr.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value)
            {
                EngineLoop.AwakeTree(this);
            }
        }

        internal void SetActiveQuiet(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T), true);

        public Component AddComponent(Type componentType) => Add(componentType, true);

        internal Component Add(Type type, bool awake)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || typeof(Transform).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: cannot add " + type + " to '" + name + "'");
                return null;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (awake && isLive && activeInHierarchy)
            {
                EngineLoop.Awaken(c);
            }
            return c;
        }

        IEnumerable<Component> Existing => components.Where(c => !c.destroyed);

        public T GetComponent<T>() => Existing.OfType<T>().FirstOrDefault();

        // Self first, then the children depth first; only active objects count.
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return default;
            }
            T own = GetComponent<T>();
            if ((object)own != null)
            {
                return own;
            }
            foreach (Transform child in tr.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if ((object)found != null)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// Only the exact name is compared here, so a name with '/' never matches a nested object;
        /// Unity's Find walks such a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineLoop.live)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            Send(methodName, false, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, true, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Send(methodName, true, value, options);
        }

        void Send(string methodName, bool hasArg, object arg, SendMessageOptions options)
        {
            bool received = false;
            // There is no active check here, so an inactive object still gets the message; Unity
            // sends no message to an inactive object.
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.destroyed ? null : EngineLoop.FindMethod(c.GetType(), methodName);
                if (m != null)
                {
                    received = true;
                    EngineLoop.Call(c, m, hasArg, arg);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal void DestroyTree()
        {
            foreach (Transform child in tr.children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            foreach (Component c in components.ToArray())
            {
                c.Kill();
            }
            destroyed = true;
            tr.parent?.children.Remove(tr);
            EngineLoop.live.Remove(this);
        }
    }
}
