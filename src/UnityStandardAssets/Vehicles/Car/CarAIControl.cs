using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    /// <summary>
    /// The rival's driver: full throttle while enabled, coasting once disabled.
    /// </summary>
    public class CarAIControl : MonoBehaviour
    {
        private CarController m_CarController;

        private void Awake()
        {
            m_CarController = GetComponent<CarController>();
        }

        private void FixedUpdate()
        {
            m_CarController.Move(1);
        }

        private void OnDisable()
        {
            m_CarController.Move(0);
        }
    }
}
