// Plain stand-in of the Unity engine API (not Unity): the host's frame loop, which does the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static double clock;

        // Each frame: Start, contacts, Update, due timers and coroutines, then due Destroys.
        public static void Run(float seconds, float frameTime = 0.02f)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--)
            {
                Time.deltaTime = frameTime;
                Time.time = (float)(clock += frameTime);
                foreach (var b in Live<MonoBehaviour>().Where(b => !b.started && b.enabled))
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
                Physics.Step();
                foreach (var b in Live<Behaviour>().Where(b => b.enabled && (!(b is MonoBehaviour m) || m.started))) b.Tick();
                foreach (var t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToArray())
                {
                    if (!timers.Remove(t)) continue;
                    if (t.routine != null) { Resume(t); continue; }
                    if (t.rate >= 0) { t.due += t.rate; timers.Add(t); }
                    Send(t.owner, t.method, null);
                }
                foreach (var d in doomed.Where(d => d.due <= Time.time).ToArray())
                {
                    doomed.Remove(d);
                    DestroyNow(d.obj);
                }
            }
        }

        public static void Reset()
        {
            objects.Clear();
            timers.Clear();
            doomed.Clear();
            clock = 0;
            Physics.touching.Clear();
            Time.time = 0;
        }

        internal static T[] Live<T>() => objects.ToArray().SelectMany(o => o.components.OfType<T>()).ToArray();

        internal static void Send(MonoBehaviour target, string method, object arg)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && !target.destroyed) m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        internal static void Resume(Timer t)
        {
            if (!t.routine.MoveNext()) return;
            // Anything yielded other than WaitForSeconds resumes on the next frame, so a yielded
            // nested routine is not waited for, unlike in Unity.
            t.due = Time.time + (t.routine.Current is WaitForSeconds w ? w.seconds : 0);
            timers.Add(t);
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.time + t));

        static void DestroyNow(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                foreach (var child in objects.Where(o => (object)o.transform.parent == go.transform).ToArray()) DestroyNow(child);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                timers.RemoveAll(t => t.owner == (object)c);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        // As in Unity: the float maximum can be returned, the int maximum can't.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * (random.Next(0x1000001) / (float)0x1000000);
        /// <summary>
        /// System.Random throws when minInclusive is greater than maxExclusive, whereas Unity
        /// returns a value between the two.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }
}
