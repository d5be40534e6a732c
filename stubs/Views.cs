// Stand-in for prefabs: builds the GameObject tree of the view file <EngineLoop.ViewsPath>/<key>.txt.
// Lines: "TypeName" (a root component), "field: TypeName" (a component on that field's child),
// "field: N" (list length), "field: inactive" (that child starts inactive), "field: under other"
// (that child sits under the part named other, anywhere in the view); '#' comments. Each
// public field of an added component that is null and holds a GameObject or a Component gets a blank
// child named after the field, wired the same way a few levels down; then the tree gets its Awakes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Views
    {
        /// <summary>
        /// Wiring stops at this depth, so a field of a component made four levels below a root
        /// component stays null; a Unity prefab keeps whatever references were saved in it, with no
        /// such limit.
        /// </summary>
        const int MaxDepth = 4;

        sealed class Spec
        {
            public readonly List<string> root = new List<string>();
            public readonly Dictionary<string, List<string>> extras = new Dictionary<string, List<string>>();
            public readonly Dictionary<string, int> lengths = new Dictionary<string, int>();
            public readonly HashSet<string> inactive = new HashSet<string>();
            public readonly Dictionary<string, string> parents = new Dictionary<string, string>();
        }

        static string FileOf(string key) => Path.Combine(EngineLoop.ViewsPath, key + ".txt");

        internal static bool Exists(string key) => File.Exists(FileOf(key));

        internal static GameObject Build(string key, Transform parent, bool live)
        {
            if (!Exists(key))
            {
                Debug.LogError("No view for key '" + key + "' in " + EngineLoop.ViewsPath);
                return null;
            }
            Spec spec = Parse(File.ReadAllLines(FileOf(key)));
            GameObject root = new GameObject(key, live);
            root.transform.Attach(parent, false);
            foreach (string typeName in spec.root)
            {
                AddWired(root, typeName, spec, 0);
            }
            foreach (KeyValuePair<string, string> pair in spec.parents)
            {
                PartOf(root.transform, pair.Key).Attach(PartOf(root.transform, pair.Value), false);
            }
            EngineLoop.AwakeTree(root);
            return root;
        }

        static Spec Parse(string[] lines)
        {
            Spec spec = new Spec();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                int colon = line.IndexOf(':');
                if (colon < 0)
                {
                    spec.root.Add(line);
                    continue;
                }
                string field = line.Substring(0, colon).Trim();
                string value = line.Substring(colon + 1).Trim();
                if (int.TryParse(value, out int n))
                {
                    spec.lengths[field] = n;
                }
                else if (value.StartsWith("under "))
                {
                    spec.parents[field] = value.Substring(6).Trim();
                }
                else if (value == "inactive")
                {
                    spec.inactive.Add(field);
                }
                else
                {
                    if (!spec.extras.TryGetValue(field, out List<string> list))
                    {
                        spec.extras[field] = list = new List<string>();
                    }
                    list.Add(value);
                }
            }
            return spec;
        }

        static void AddWired(GameObject go, string typeName, Spec spec, int depth)
        {
            Type type = FindType(typeName);
            if (type == null)
            {
                Debug.LogError("View: no component type named '" + typeName + "'");
                return;
            }
            Component c = go.Add(type, false);
            if (c != null)
            {
                Wire(c, spec, depth);
            }
        }

        static void Wire(Component c, Spec spec, int depth)
        {
            if (depth >= MaxDepth)
            {
                return;
            }
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly)
                {
                    continue;
                }
                Type ft = f.FieldType;
                object value = f.GetValue(c);
                if (Wirable(ft))
                {
                    if (value == null)
                    {
                        f.SetValue(c, MakeChild(c.transform, f.Name, f.Name, ft, spec, depth));
                    }
                    continue;
                }
                Type item = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                if (item == null || !Wirable(item) || (value is ICollection existing && existing.Count > 0))
                {
                    continue;
                }
                spec.lengths.TryGetValue(f.Name, out int n);
                IList list = (IList)Activator.CreateInstance(ft);
                for (int i = 0; i < n; i++)
                {
                    list.Add(MakeChild(c.transform, f.Name + i, f.Name, item, spec, depth));
                }
                f.SetValue(c, list);
            }
        }

        // The part named name anywhere under root, the shallowest first.
        static Transform PartOf(Transform root, string name)
        {
            List<Transform> level = new List<Transform> { root };
            while (level.Count > 0)
            {
                List<Transform> next = new List<Transform>();
                foreach (Transform parent in level)
                {
                    for (int i = 0; i < parent.childCount; i++)
                    {
                        if (parent.GetChild(i).name == name)
                        {
                            return parent.GetChild(i);
                        }
                        next.Add(parent.GetChild(i));
                    }
                }
                level = next;
            }
            return null;
        }

        static bool Wirable(Type t) => t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);

        static object MakeChild(Transform parent, string childName, string field, Type type, Spec spec, int depth)
        {
            GameObject go = new GameObject(childName, parent.gameObject.isLive);
            go.transform.Attach(parent, false);
            go.SetActiveQuiet(!spec.inactive.Contains(field));
            object result = go;
            if (type != typeof(GameObject))
            {
                Component c = go.Add(type, false);
                Wire(c, spec, depth + 1);
                result = c;
            }
            if (spec.extras.TryGetValue(field, out List<string> extra))
            {
                foreach (string typeName in extra)
                {
                    AddWired(go, typeName, spec, depth + 1);
                }
            }
            return result;
        }

        // A component type by simple (or full) name, across all loaded assemblies.
        static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
        }
    }
}
