/*
 * At start, scales every child particle system by multiplier: size and speed by the full factor,
 * lifetime by the midpoint of multiplier and 1. For example, a multiplier of 3 doubles the
 * lifetime.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        public float multiplier = 1f;

        private void Start ()
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
                var main = system.main;
                main.startSizeMultiplier *= multiplier;
                main.startSpeedMultiplier *= multiplier;
                main.startLifetimeMultiplier *= Mathf.Lerp(multiplier, 1, 0.5f);
                // make sure we restart the particles after changing their properties:
                system.Clear();
                system.Play();
            }
        }
    }
}
