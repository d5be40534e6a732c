// Stand-in for Unity's Component, Behaviour and MonoBehaviour (Invoke, CancelInvoke,
// StartCoroutine, print), with Coroutine and AsyncOperation.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal void Kill()
        {
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        // Calls the method by name after delay seconds of game time, unless this was destroyed.
        public void Invoke(string methodName, float time)
        {
            EngineLoop.AddInvoke(this, methodName, time);
        }

        // Drops this behaviour's pending Invokes of the method.
        public void CancelInvoke(string methodName)
        {
            EngineLoop.CancelInvoke(this, methodName);
        }

        // Runs to the first yield at once, then steps once a frame.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitFor;
        internal int frame;
        internal bool finished;

        internal Coroutine()
        {
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
