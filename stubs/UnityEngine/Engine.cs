// Stand-in for the Unity engine: what the engine does by itself. The host (the example or a test)
// hands it the build list and the input and runs its frames; it loads scenes, sends the scripts
// their messages, runs coroutines and finds triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static GameObject pointer;
        public static bool quit;
        internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> awaking = new List<MonoBehaviour>();
        internal static int activeScene;
        private static readonly List<Routine> coroutines = new List<Routine>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static Action[] buildList;
        private static int? pending;
        private static bool building;
        private static double time;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
        }

        /// <summary>
        /// Starts afresh: destroys every object, clears time and input, and loads scene 0 of scenes.
        /// </summary>
        public static void Reset(Action[] scenes)
        {
            foreach (GameObject o in objects.ToArray())
            {
                o.Kill();
            }
            coroutines.Clear();
            Release();
            Time.timeScale = 1;
            time = 0;
            quit = false;
            buildList = scenes;
            Load(0);
        }

        /// <summary>
        /// Lets go of every key, axis and the pointer.
        /// </summary>
        public static void Release()
        {
            keys.Clear();
            lastKeys.Clear();
            axes.Clear();
            pointer = null;
        }

        public static MonoBehaviour[] Scripts() => objects.SelectMany(ScriptsOf).ToArray();

        /// <summary>
        /// One frame, 50 to a game second.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts())
            {
                if (!script.started && script.gameObject.activeInHierarchy)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            if (Time.timeScale != 0)
            {
                // One fixed step runs per frame, before Update; Unity runs as many fixed steps as
                // the elapsed time calls for, which can be none or several.
                SendAll("FixedUpdate");
                Triggers();
            }
            if (pointer != null)
            {
                foreach (MonoBehaviour script in ScriptsOf(pointer))
                {
                    Send(script, "OnMouseOver");
                }
            }
            SendAll("Update");
            foreach (Routine routine in coroutines.ToArray())
            {
                // A coroutine ends here only when its owner is destroyed; Unity also stops a
                // script's coroutines when its object is deactivated.
                if (routine.owner.destroyed)
                {
                    coroutines.Remove(routine);
                }
                else if (time >= routine.resumeAt)
                {
                    Step(routine);
                }
            }
            SendAll("LateUpdate");
            lastKeys = new HashSet<KeyCode>(keys);
            if (pending is int index)
            {
                pending = null;
                Load(index);
            }
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy);

        internal static void Say(string line)
        {
            if (!building)
            {
                Console.WriteLine(line);
            }
        }

        internal static MethodInfo Method(MonoBehaviour script, string name)
        {
            return script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= buildList.Length)
            {
                Console.WriteLine("error: scene " + index + " is not in the build list");
                return;
            }
            pending = index;
        }

        /// <summary>
        /// Runs the coroutine to its first yield, then on after each WaitForSeconds in scaled time.
        /// </summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            coroutines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            if (routine.steps.MoveNext())
            {
                // The margin absorbs the rounding of 0.02 added up as a float.
                routine.resumeAt = time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0) - 1e-5;
            }
            else
            {
                coroutines.Remove(routine);
            }
        }

        private static MonoBehaviour[] ScriptsOf(GameObject o) => o.components.OfType<MonoBehaviour>().ToArray();

        private static void SendAll(string method)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                Send(script, method);
            }
        }

        private static void Send(MonoBehaviour script, string method, params object[] args)
        {
            if (!script.destroyed && script.gameObject.activeInHierarchy)
            {
                Method(script, method)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        /// <summary>
        /// Each pair of overlapping boxes where one object has a Rigidbody: OnTriggerEnter on the
        /// first step, OnTriggerStay on each, to the scripts of both.
        /// </summary>
        private static void Triggers()
        {
            // Every collider acts as a trigger here and no OnTriggerExit is sent; Unity sends
            // trigger messages only when one of the pair is marked as a trigger, and sends
            // OnTriggerExit when they part.
            Collider[] all = Live().SelectMany(o => o.components).OfType<Collider>().ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i];
                    Collider b = all[j];
                    if ((a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Message(a, b, "OnTriggerEnter");
                        }
                        Message(a, b, "OnTriggerStay");
                    }
                }
            }
            touching = now;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 s = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        private static void Message(Collider a, Collider b, string method)
        {
            foreach (MonoBehaviour script in ScriptsOf(a.gameObject))
            {
                Send(script, method, b);
            }
            foreach (MonoBehaviour script in ScriptsOf(b.gameObject))
            {
                Send(script, method, a);
            }
        }

        /// <summary>
        /// Destroys the root objects not kept, builds scene index, then wakes its new scripts.
        /// </summary>
        private static void Load(int index)
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
            {
                o.Kill();
            }
            activeScene = index;
            building = true;
            buildList[index]();
            building = false;
            Say("scene " + index + " loaded");
            // Awake reaches new scripts only after the whole scene is built, in the order they
            // were added, and a script added during play waits for the next load; Unity calls
            // Awake as each component is added to an active object.
            foreach (MonoBehaviour script in awaking.ToArray())
            {
                Send(script, "Awake");
            }
            awaking.Clear();
        }
    }
}
