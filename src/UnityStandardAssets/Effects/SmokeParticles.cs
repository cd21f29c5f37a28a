/*
 * At start, plays one sound picked at random from extinguishSounds on this object's AudioSource.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class SmokeParticles : MonoBehaviour
    {
        public AudioClip[] extinguishSounds;

        private void Start ()
        {
            var source = GetComponent<AudioSource>();
            source.clip = extinguishSounds[Random.Range (0, extinguishSounds.Length)];
            source.Play();
        }
    }
}
