/*
 * Flickers a light like a fire. Each frame, Perlin noise sets the intensity to about 0 to 2 and
 * jitters the position within half a unit of one unit above the parent. Extinguish stops both and
 * turns the light off.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private Light m_Light;
        private bool m_Burning = true;

        private void Start()
        {
            // A random offset of 0 to 100 gives each fire its own noise path, so fires don't
            // flicker in step.
            m_Rnd = Random.value*100;
            m_Light = GetComponent<Light>();
        }

        private void Update()
        {
            if (m_Burning)
            {
                m_Light.intensity = 2f*Mathf.PerlinNoise(m_Rnd + Time.time, m_Rnd + 1f + Time.time*1f);
                float x = Mathf.PerlinNoise(m_Rnd + Time.time*2, m_Rnd + 1f + Time.time*2) - 0.5f;
                float y = Mathf.PerlinNoise(m_Rnd + 2f + Time.time*2, m_Rnd + 3f + Time.time*2) - 0.5f;
                float z = Mathf.PerlinNoise(m_Rnd + 4f + Time.time*2, m_Rnd + 5f + Time.time*2) - 0.5f;
                transform.localPosition = Vector3.up + (new Vector3(x, y, z)*1f);
            }
        }

        public void Extinguish()
        {
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
