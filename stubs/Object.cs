// Stand-in for Unity's UnityEngine.Object: names, Unity's "a destroyed object is null" semantics,
// Destroy, DontDestroyOnLoad, Instantiate and FindObjectsOfType.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal static bool Alive(Object obj) => (object)obj != null && !obj.destroyed;

        public static implicit operator bool(Object obj) => Alive(obj);

        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b))
            {
                return !Alive(a) && !Alive(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        // Reference equality, so lists and dictionaries keep telling destroyed objects apart.
        public override bool Equals(object other) => other == null ? !Alive(this) : ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Takes effect at once (Unity waits for the end of the frame).
        public static void Destroy(Object obj)
        {
            if (!Alive(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            }
            else if (obj is Component c)
            {
                c.Kill();
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!Alive(go))
            {
                return;
            }
            Transform t = go.transform;
            while (t.parent is not null)
            {
                t = t.parent;
            }
            t.gameObject.kept = true;
        }

        // Components (or objects) of type T on live objects that are active in hierarchy.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.live.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.Where(c => !c.destroyed).Prepend<Object>(go))
                .OfType<T>().ToArray();
        }

        // A view asset is built again from its view, in the scene (null, with an error, when there is
        // no view of that name).
        public static Object Instantiate(Object original)
        {
            GameObject copy = Views.Build(original.name, null, true);
            if (copy != null)
            {
                copy.name = original.name + "(Clone)";
            }
            return copy;
        }
    }
}
