// Plain stand-in of the Unity engine API (not Unity): every collider is a sphere of radius around its transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity cannot add a plain Collider and keeps radius on sphere and capsule colliders; here any
    /// collider can be added and has a radius.
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public sealed class CapsuleCollider : Collider { }

    public sealed class Collision
    {
        public Transform transform;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5 };

        // Other names get the next free user layer.
        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out var l) ? l : layers[layerName] = Math.Max(7, layers.Values.Max()) + 1;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // A collider that holds the origin isn't hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            foreach (var c in Host.Live<Collider>())
            {
                var toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, direction.normalized);
                float offAxis = toCentre.magnitude * toCentre.magnitude - along * along;
                if (toCentre.magnitude <= c.radius || along < 0 || offAxis > c.radius * c.radius) continue;
                float distance = along - (float)Math.Sqrt(c.radius * c.radius - offAxis);
                if (distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.transform = c.transform;
                }
            }
            return !(hitInfo.transform is null);
        }

        // Sends OnTriggerEnter/Exit and OnCollisionEnter to the scripts of both objects as contacts begin and end.
        internal static void Step()
        {
            var colliders = Host.Live<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius) now.Add((a, b));
                }
            }
            foreach (var (a, b) in now.Except(touching))
            {
                bool trigger = a.isTrigger || b.isTrigger;
                // Pairs meet without any Rigidbody, and no Stay or OnCollisionExit message is
                // sent; Unity needs a Rigidbody on one side and sends those too.
                a.gameObject.Send(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? b : new Collision { transform = b.transform });
                b.gameObject.Send(trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? a : new Collision { transform = a.transform });
            }
            foreach (var (a, b) in touching.Except(now).Where(p => (p.Item1.isTrigger || p.Item2.isTrigger) && p.Item1 != null && p.Item2 != null))
            {
                a.gameObject.Send("OnTriggerExit", b);
                b.gameObject.Send("OnTriggerExit", a);
            }
            touching = now;
        }
    }
}
