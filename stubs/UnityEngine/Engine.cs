// Stand-in for the Unity engine (not rebuilt): the player loop. It calls the scripts' messages by name, counts
// Invoke, InvokeRepeating, coroutines and delayed Destroy in scaled time, and loads scenes through the builders
// that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// The loaded scene and its frames; what the host calls to build scenes and run them.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Game time of one frame at a time scale of 1.
        /// </summary>
        public const float step = 0.02f;
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        internal static string pending;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// An Invoke, or with no method a delayed Destroy.
        /// </summary>
        internal class Timer
        {
            public Object owner;
            public string method;
            public float t, rate;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        /// <summary>
        /// The active objects in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects => scene.Where(g => g.activeInHierarchy);

        /// <summary>
        /// Takes an object the host made, with its children, out of the scene, to serve as a prefab or resource.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                scene.Remove(g);
            }
            return go;
        }

        /// <summary>
        /// Runs one frame: Start where due, FixedUpdate while time runs, Update, then timers, coroutines, destroys
        /// and a pending scene load.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = step * Time.timeScale;
            List<MonoBehaviour> live = Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in live.Where(m => !m.started && m.gameObject.activeInHierarchy))
            {
                m.started = true;
                Send(m, "Start");
            }
            foreach (string message in Time.timeScale > 0 ? new[] { "FixedUpdate", "Update" } : new[] { "Update" })
            {
                foreach (MonoBehaviour m in live.Where(m => m.gameObject.activeInHierarchy))
                {
                    Send(m, message);
                }
            }

            List<GameObject> doomed = new List<GameObject>();
            foreach (Timer timer in timers.ToList())
            {
                if (timer.owner.destroyed)
                {
                    timers.Remove(timer);
                    continue;
                }
                timer.t -= Time.deltaTime;
                if (timer.t > 0)
                {
                    continue;
                }
                if (timer.rate > 0)
                {
                    timer.t += timer.rate;
                }
                else
                {
                    timers.Remove(timer);
                }
                if (timer.method == null)
                {
                    doomed.Add(timer.owner as GameObject ?? ((Component)timer.owner).gameObject);
                }
                else
                {
                    Send((Component)timer.owner, timer.method);
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (!(routine.body.Current is AsyncOperation operation) || operation.isDone)
                {
                    routine.wait -= Time.deltaTime;
                    if (routine.wait <= 0)
                    {
                        Step(routine);
                    }
                }
            }
            foreach (GameObject g in doomed)
            {
                g.transform.parent = null;
                Tree(g).ToList().ForEach(Kill);
            }
            if (pending != null)
            {
                Load();
            }
        }

        static void Load()
        {
            string name = pending;
            pending = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered for it");
                return;
            }
            scene.ToList().ForEach(Kill);
            timers.Clear();
            routines.Clear();
            sceneName = name;
            build();
            scene.ToList().ForEach(WakeOne);
        }

        static void Kill(GameObject g)
        {
            g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList().ForEach(m => Send(m, "OnDestroy"));
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            scene.Remove(g);
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            return g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);
        }

        /// <summary>
        /// Awake once, then OnEnable, for the active objects of the tree, as when it is instantiated or activated.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            Tree(go).ToList().ForEach(WakeOne);
        }

        static void WakeOne(GameObject g)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!g.activeInHierarchy || g.destroyed)
                {
                    return;
                }
                if (!m.awoken)
                {
                    m.awoken = true;
                    Send(m, "Awake");
                }
                Send(m, "OnEnable");
            }
        }

        /// <summary>
        /// Copies an object with its children and components; fields that point inside the original point at
        /// the copies.
        /// </summary>
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, parent, copies);
            copy.name += "(Clone)";
            foreach (Component c in copies.Values.OfType<MonoBehaviour>())
            {
                for (Type type = c.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c);
                        if (value is Object o && copies.TryGetValue(o, out Object mapped))
                        {
                            field.SetValue(c, mapped);
                        }
                        else if (value is UnityEvent e)
                        {
                            field.SetValue(c, new UnityEvent { calls = e.calls });
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag, activeSelf = original.activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Skip(1))
            {
                copies[c] = copy.Attach(c.Clone());
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        /// <summary>
        /// Runs a coroutine to its next yield and notes how long that yield waits.
        /// </summary>
        static void Step(Routine routine)
        {
            try
            {
                if (routine.body.MoveNext())
                {
                    routine.wait = routine.body.Current is WaitForSeconds w ? w.seconds : 0;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(routine.owner.GetType().Name, e);
            }
            routines.Remove(routine);
        }

        /// <summary>
        /// Calls a message by name, public or private, if the component has it; an exception is printed.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            if (target.destroyed)
            {
                return;
            }
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(type.Name + "." + message, e.InnerException);
            }
        }

        /// <summary>
        /// Prints a script's exception, as the engine's console does, and lets the frame go on.
        /// </summary>
        public static void Report(string where, Exception e)
        {
            Console.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
        }
    }
}
