// Stand-in for Unity's Physics and Collision (not the engine; plain falling bodies and box overlaps).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // What OnCollisionEnter receives: the other side of the contact.
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Gravity is fixed at -9.81 on y in this stub, whereas Unity's Physics.gravity starts at
        /// that value but can be set by scripts.
        /// </summary>
        internal static readonly Vector3 Gravity = new Vector3(0, -9.81f, 0);

        static readonly bool[,] ignoredLayers = new bool[32, 32];
        // Pairs overlapping after the last step, keyed by instance ids (lower first).
        static readonly Dictionary<(int, int), (Collider a, Collider b, bool trigger)> touching =
            new Dictionary<(int, int), (Collider, Collider, bool)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        // Called by UnityHost.Reset.
        internal static void Reset()
        {
            touching.Clear();
            Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
        }

        // Enabled colliders on active objects, wheels left out.
        static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled && !(c is WheelCollider) && c.gameObject.activeInHierarchy)
                {
                    list.Add(c);
                }
            }
            return list;
        }

        // Colliders whose world box meets the sphere.
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var hits = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                // This test uses the collider's world bounds rather than its shape, so a sphere
                // near the corner of a round or rotated collider can hit here where Unity's shape
                // test would miss.
                Bounds b = c.bounds;
                Vector3 lo = b.min, hi = b.max;
                float dx = position.x - Math.Clamp(position.x, lo.x, hi.x);
                float dy = position.y - Math.Clamp(position.y, lo.y, hi.y);
                float dz = position.z - Math.Clamp(position.z, lo.z, hi.z);
                if (dx * dx + dy * dy + dz * dz <= radius * radius)
                {
                    hits.Add(c);
                }
            }
            return hits.ToArray();
        }

        // One fixed step: move the bodies, then send enter/exit messages for pairs that began or
        // stopped overlapping (messages are sent after the whole pass).
        public static void Simulate(float step)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (body.gameObject.activeInHierarchy)
                {
                    body.Step(step);
                }
            }

            List<Collider> cols = Colliders();
            var bodies = new Rigidbody[cols.Count];
            var boxes = new Bounds[cols.Count];
            for (int i = 0; i < cols.Count; i++)
            {
                bodies[i] = cols[i].attachedRigidbody;
                boxes[i] = cols[i].bounds;
            }
            var now = new Dictionary<(int, int), (Collider a, Collider b, bool trigger)>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if ((ra == null && rb == null) || (ra != null && ra == rb) ||
                        ignoredLayers[cols[i].gameObject.layer & 31, cols[j].gameObject.layer & 31] ||
                        !boxes[i].Intersects(boxes[j]))
                    {
                        continue;
                    }
                    int ia = cols[i].GetInstanceID(), ib = cols[j].GetInstanceID();
                    now[(Math.Min(ia, ib), Math.Max(ia, ib))] = (cols[i], cols[j], cols[i].isTrigger || cols[j].isTrigger);
                }
            }
            var began = new List<(Collider a, Collider b, bool trigger)>();
            var ended = new List<(Collider a, Collider b, bool trigger)>();
            foreach (var pair in now)
            {
                if (!touching.ContainsKey(pair.Key))
                {
                    began.Add(pair.Value);
                }
            }
            foreach (var pair in touching)
            {
                // Only trigger pairs get an exit message in this stub; Unity also sends
                // OnCollisionExit when a solid contact ends, and it sends Stay messages every
                // step, which this stub never sends.
                if (pair.Value.trigger && !now.ContainsKey(pair.Key))
                {
                    ended.Add(pair.Value);
                }
            }
            touching.Clear();
            foreach (var pair in now)
            {
                touching.Add(pair.Key, pair.Value);
            }

            foreach (var (a, b, trigger) in began)
            {
                if (trigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter", Contact(a, b));
                    Send(b, "OnCollisionEnter", Contact(b, a));
                }
            }
            foreach (var (a, b, _) in ended)
            {
                Send(a, "OnTriggerExit", b);
                Send(b, "OnTriggerExit", a);
            }
        }

        static Collision Contact(Collider self, Collider other)
        {
            Rigidbody mine = self.attachedRigidbody, theirs = other.attachedRigidbody;
            return new Collision
            {
                gameObject = other.gameObject,
                collider = other,
                rigidbody = theirs,
                relativeVelocity = (theirs != null ? theirs.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero)
            };
        }

        // To the collider's object and to its body's object if that is another one (SendMessage skips inactive objects).
        static void Send(Collider self, string method, object arg)
        {
            if (self == null)
            {
                return;
            }
            self.gameObject.SendMessage(method, arg);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                body.gameObject.SendMessage(method, arg);
            }
        }
    }
}
