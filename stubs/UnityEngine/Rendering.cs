// Stand-in for Unity's particles, lights, audio, materials and renderers (not the engine; plain state, nothing drawn or heard).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        float startSpeed = 5f, startLifetime = 5f;
        bool emitting = true, playing;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Clear() { }   // no particles are kept

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        // A view on its system: the setters write through.
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public float startSizeMultiplier { get { return system.startSize; } set { system.startSize = value; } }
            public float startSpeedMultiplier { get { return system.startSpeed; } set { system.startSpeed = value; } }
            public float startLifetimeMultiplier { get { return system.startLifetime; } set { system.startLifetime = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AudioClip : Object
    {
    }

    // Playing is a flag: set by Play with a clip while active and enabled, cleared by Stop; it reads
    // false while the source is disabled or inactive.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;

        public bool isPlaying { get { return playing && isActiveAndEnabled; } }

        public void Play()
        {
            playing = clip != null && isActiveAndEnabled;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Material : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Animator : Behaviour
    {
    }
}
