using System;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    /// <summary>
    /// Drives a truck along +x by pushing its Rigidbody, so a heavier truck gathers speed more
    /// slowly. The player's truck (GamePlayController.VehicleRoot) reads its throttle from
    /// GamePlayController; any other truck is driven through Move.
    /// </summary>
    public class CarController : MonoBehaviour
    {
        // Engine push at full throttle, in newtons (mass x units/s^2, 1 unit = 1 m): a rival of
        // mass 1500 reaches 19.4 units/s (m_Topspeed 700) in about a second, a 3000 truck in two.
        private const float MotorForce = 30000f;

        // Top speed in tenths of a km/h: the x speed cap in units per second is
        // m_Topspeed * powerModifier / 36, so 700 gives 70 km/h, about 19.4 units/s.
        public float m_Topspeed = 700;
        public bool brake;
        public Engine engine = new Engine();

        private Rigidbody m_Rigidbody;
        private float m_Throttle;
        private bool m_TookPlayerBody;

        private void Awake()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        /// <summary>
        /// Keeps the throttle (-1 to 1) for the next fixed steps.
        /// </summary>
        public void Move(float throttle)
        {
            m_Throttle = throttle;
        }

        private void FixedUpdate()
        {
            if (IsPlayerCar())
            {
                GamePlayController game = GamePlayController.Instance;
                // Mass and drag are taken once, at GO: GameOver later pins the mass at 1000000.
                if (game.CanDrive && !m_TookPlayerBody)
                {
                    m_Rigidbody.mass = game.playerMass;
                    m_Rigidbody.drag = game.playerDrag;
                    m_TookPlayerBody = true;
                }
                m_Throttle = game.CanDrive ? game.Acceleration : 0;
            }

            Vector3 velocity = m_Rigidbody.velocity;
            if (brake)
            {
                velocity.x = 0;
                m_Rigidbody.velocity = velocity;
                return;
            }

            float cap = m_Topspeed * engine.turbine.powerModifier / 36f;
            velocity.x = Mathf.Clamp(velocity.x, -cap, cap);
            m_Rigidbody.velocity = velocity;

            // The push is cut where it would carry the car past the cap within this step. Inside
            // FixedUpdate, Time.deltaTime is the fixed step.
            float perStep = m_Rigidbody.mass / Time.deltaTime;
            float push = Mathf.Clamp(m_Throttle * MotorForce, (-cap - velocity.x) * perStep, (cap - velocity.x) * perStep);
            m_Rigidbody.AddForce(Vector3.right * push, ForceMode.Force);
        }

        private bool IsPlayerCar()
        {
            return GamePlayController.IsInitialized && GamePlayController.Instance.VehicleRoot == gameObject;
        }
    }

    [Serializable]
    public class Engine
    {
        public Turbine turbine = new Turbine();
    }

    [Serializable]
    public class Turbine
    {
        // 1 until a speed boost pickup adds 1.5 for ten seconds.
        public float powerModifier = 1;
    }
}
