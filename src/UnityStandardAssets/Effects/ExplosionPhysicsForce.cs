/*
 * One frame after the explosion starts, gives a single impulse to each rigidbody nearby, scaled by
 * the multiplier of the ParticleSystemMultiplier on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4f;    

        private IEnumerator Start()
        {
            // wait one frame because some explosions instantiate debris which should then
            // be pushed by physics force
            yield return null; 

            float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;
            // Radius, force and upward lift all scale with multiplier: with 2, bodies within 20
            // units get force 8 and an upward modifier of 2.
            float r = 10*multiplier;
            var cols = Physics.OverlapSphere(transform.position, r);
            var rigidbodies = new List<Rigidbody>();
            foreach (var col in cols)
            {
                // A rigidbody with several colliders in range is added only once, so it gets a
                // single impulse.
                if (col.attachedRigidbody != null && !rigidbodies.Contains(col.attachedRigidbody))
                {
                    rigidbodies.Add(col.attachedRigidbody);
                }
            }
            foreach (var rb in rigidbodies)
            {
                rb.AddExplosionForce(explosionForce * multiplier, transform.position, r, 1 * multiplier, ForceMode.Impulse);
            }
        }    
    }
}
