using UnityEngine;
using UnityEngine.UI;
public class SmokeManager : MonoBehaviour
{

    ParticleSystem parts;
    public Slider slider;

    // this function is called on startup
    void Start()
    {
        // get the particle system attached to this script
        parts = GetComponent<ParticleSystem>();
    }


    // this function is called every frame
    void Update()
    {
        // The 0.5 offset keeps particles visible when the slider is at zero; slider 1 gives size
        // 1.5.
        parts.startSize = slider.value + 0.5f;
    }
}
