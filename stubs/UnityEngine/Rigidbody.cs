// Stand-in for Unity's Rigidbody and ForceMode (not the engine; plain behaviour for the game's scripts).
using System;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    // A point body: forces gathered since the last fixed step are applied by Physics.Simulate.
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;

        Vector3 pendingAcceleration, pendingVelocityChange;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: pendingAcceleration = pendingAcceleration + force * (1f / mass); break;
                case ForceMode.Acceleration: pendingAcceleration = pendingAcceleration + force; break;
                case ForceMode.Impulse: pendingVelocityChange = pendingVelocityChange + force * (1f / mass); break;
                default: pendingVelocityChange = pendingVelocityChange + force; break;
            }
        }

        // Pushes away from the explosion point lowered by upwardsModifier; the force falls off
        // linearly to 0 at radius (radius 0: full force at any distance) and is none beyond it.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (explosionRadius > 0 && distance > explosionRadius)
            {
                return;
            }
            away.y += upwardsModifier;
            Vector3 direction = away.sqrMagnitude > 0 ? away.normalized : Vector3.up;
            float falloff = explosionRadius > 0 ? 1f - distance / explosionRadius : 1f;
            AddForce(direction * (explosionForce * falloff), mode);
        }

        // One fixed step: gathered forces, gravity, linear drag, move; the plane y = 0 holds it up.
        internal void Step(float step)
        {
            Vector3 v = velocity + pendingVelocityChange + pendingAcceleration * step;
            pendingAcceleration = Vector3.zero;
            pendingVelocityChange = Vector3.zero;
            if (isKinematic)
            {
                return;
            }
            if (useGravity)
            {
                v = v + Physics.Gravity * step;
            }
            v = v * Math.Max(0f, 1f - drag * step);
            Vector3 p = transform.position + v * step;
            if (p.y < 0)
            {
                p.y = 0;
                if (v.y < 0)
                {
                    v.y = 0;
                }
            }
            velocity = v;
            transform.position = p;
        }
    }
}
