// Stand-in for the Unity engine's part in running scripts, which the host drives: it loads and
// starts a scene, sends the Unity messages (Awake, OnEnable, Start, Update) and runs one frame at a
// time (Invoke timers, coroutines, deferred destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<(MonoBehaviour behaviour, string methodName, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static float now;
        private static bool started;

        /// <summary>Raised when a scene ends, so that outside code keeps nothing of it.</summary>
        internal static event Action sceneEnded;

        /// <summary>Ends the old scene: none of its objects, timers or handlers answer any more.</summary>
        public static void LoadScene()
        {
            foreach (GameObject go in objects.ToArray())
                go.MarkDestroyed();
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            coroutines.Clear();
            started = false;
            if (sceneEnded != null)
                sceneEnded();
        }

        /// <summary>Awake, OnEnable and Start for the objects that the host built.</summary>
        public static void StartScene()
        {
            started = true;
            Wake();
            RunStarts();
        }

        public static void Frame(float _deltaTime)
        {
            Time.deltaTime = _deltaTime;
            now += _deltaTime;
            Wake();
            RunStarts();
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "Update");
            foreach (var invoke in invokes.Where(x => x.time <= now).ToList())
            {
                invokes.Remove(invoke);
                if (invoke.behaviour)
                    Send(invoke.behaviour, invoke.methodName);
            }
            foreach (IEnumerator routine in coroutines.ToList())
                if (!routine.MoveNext())
                    coroutines.Remove(routine);
            foreach (Object destroyed in destroyQueue.ToList())
            {
                if (destroyed is GameObject go)
                {
                    go.transform.SetParent(null);
                    go.MarkDestroyed();
                }
                else if (destroyed is Component component)
                {
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                }
                else
                    destroyed.destroyed = true;
            }
            destroyQueue.Clear();
        }

        /// <summary>Awake for the components whose object is now first active, then OnEnable for
        /// each that has become active since the last look.</summary>
        internal static void Wake()
        {
            if (!started)
                return;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours)
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                bool active = behaviour.awoken && behaviour.gameObject.activeInHierarchy;
                if (active != behaviour.enabledState)
                {
                    behaviour.enabledState = active;
                    if (active)
                        Send(behaviour, "OnEnable");
                }
            }
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.started && behaviour.enabledState && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.ToList().SelectMany(x => x.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Calls the component's method of that name with no arguments, private ones too.</summary>
        internal static object Send(Component _component, string _methodName)
        {
            MethodInfo method = _component.GetType().GetMethod(_methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return method == null ? null : method.Invoke(_component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}
