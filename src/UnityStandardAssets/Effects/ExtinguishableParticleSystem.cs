/*
 * Extinguish turns off emission on every particle system on this object and its children, found at
 * Start. Particles already alive run out their lifetime.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        private ParticleSystem[] m_Systems;
        public float multiplier = 1f;


        private void Start ()
        {
            m_Systems = GetComponentsInChildren<ParticleSystem>();
        }

        public void Extinguish ()
        {
            foreach (ParticleSystem system in m_Systems)
            {
                var emission = system.emission;
                emission.enabled = false;
            }
        }
    }
}
