// Stand-in for the Unity engine's own part (not in UnityEngine's scripting API): the scene and the
// frame loop that calls the scripts' Start, Update, OnCollisionEnter and OnGUI, found by name as
// the engine finds them. No renderer and no real physics: colliders are boxes that only report
// when they begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static void Reset()
        {
            scene.Clear();
            doomed.Clear();
            started.Clear();
            touching.Clear();
        }

        public static void Add(GameObject gameObject)
        {
            scene.Add(gameObject);
        }

        internal static void Destroy(Object obj)
        {
            doomed.Add((GameObject)obj);
        }

        /// <summary>One frame of 1/60 s: Start, Update, collisions, OnGUI, then the frame's Destroys.</summary>
        public static void Frame()
        {
            Time.deltaTime = 1f / 60f;
            var scripts = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var script in scripts)
            {
                if (started.Add(script))
                {
                    Send(script, "Start");
                }
            }
            foreach (var script in scripts)
            {
                Send(script, "Update");
            }
            Collide();
            GUI.drawn.Clear();
            foreach (var script in scripts)
            {
                Send(script, "OnGUI");
            }
            foreach (var gameObject in doomed)
            {
                scene.Remove(gameObject);
            }
            doomed.Clear();
        }

        /// <summary>Calls OnCollisionEnter on both objects of each pair of boxes that begins to overlap.</summary>
        static void Collide()
        {
            var boxes = scene.Where(o => o.GetComponent<Collider>() != null).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (Overlap(a.transform, b.transform) && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Hit(a, b);
                        Hit(b, a);
                    }
                }
            }
            touching = now;
        }

        static bool Overlap(Transform a, Transform b) =>
            Math.Abs(a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x
            && Math.Abs(a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y
            && Math.Abs(a.position.z - b.position.z) * 2 < a.localScale.z + b.localScale.z;

        static void Hit(GameObject self, GameObject other)
        {
            var collision = new Collision(other.GetComponent<Collider>());
            foreach (var script in self.components.OfType<MonoBehaviour>().ToList())
            {
                Send(script, "OnCollisionEnter", collision);
            }
        }

        static void Send(MonoBehaviour script, string method, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            var found = script.GetType().GetMethod(method, flags, null, args.Select(a => a.GetType()).ToArray(), null);
            found?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
