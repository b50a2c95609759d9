// Stand-in for the Unity engine (not Unity's code): events, their persistent listeners and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public enum UnityEventCallState { Off, EditorAndRuntime, RuntimeOnly }

    /// <summary>Persistent listeners (set in a scene) survive Instantiate; runtime ones do not.</summary>
    public abstract class UnityEventBase
    {
        internal List<(Delegate call, UnityEventCallState state)> persistent = new List<(Delegate, UnityEventCallState)>();
        internal List<Delegate> runtime = new List<Delegate>();

        public void RemoveAllListeners()
        {
            runtime.Clear();
        }

        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            persistent[index] = (persistent[index].call, state);
        }

        internal UnityEventBase Copy()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.persistent = persistent.ToList();
            copy.runtime = new List<Delegate>();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            runtime.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in persistent.Where(p => p.state != UnityEventCallState.Off).Select(p => p.call).Concat(runtime).ToList())
                ((UnityAction)call)();
        }
    }

    /// <summary>
    /// Lacks Invoke, so listeners added here are never called, unlike Unity's UnityEvent&lt;T0&gt;.
    /// </summary>
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            runtime.Add(call);
        }
    }
}

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        /// <summary>Adds a listener as the editor does in a scene.</summary>
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            unityEvent.persistent.Add((call, UnityEventCallState.RuntimeOnly));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static int active;

        /// <summary>Loads at the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // Unity logs an error for an index missing from the build settings; the stub accepts
            // any index and makes it active at the next Frame.
            EngineLoop.sceneToLoad = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }
    }
}
