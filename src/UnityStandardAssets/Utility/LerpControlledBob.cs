/*
 * DoBobCycle is a coroutine that moves the offset from 0 to BobAmount over BobDuration seconds,
 * then back to 0 over the same time. It steps once per fixed update, and callers read the current
 * value through Offset.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    [Serializable]
    public class LerpControlledBob
    {
        public float BobDuration;
        public float BobAmount;

        private float m_Offset = 0f;

        public LerpControlledBob()
        {
        }

        public float Offset()
        {
            return m_Offset;
        }

        public IEnumerator DoBobCycle()
        {
            // make the camera move down slightly
            float t = 0f;

            while (t < BobDuration)
            {
                // For example, with BobDuration 0.2 and BobAmount 0.1, the offset is 0.05 at t
                // 0.1.
                m_Offset = Mathf.Lerp(0f, BobAmount, t/BobDuration);
                t += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }

            // make it move back to neutral
            t = 0f;

            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(BobAmount, 0f, t/BobDuration);
                t += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
            // The last lerp step stops short of 0, so the offset is set to exactly 0 here.
            m_Offset = 0f;
        }
    }
}
