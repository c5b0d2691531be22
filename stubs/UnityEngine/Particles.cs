// Stand-in for the Unity engine: ParticleSystem, its modules and ParticleSystemRenderer. No particles
// are simulated or drawn: a system keeps whether it plays and what the scripts set on its modules.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool playing;
        internal MinMaxCurve rateOverTime = 10f;
        internal MinMaxCurve velY = 0f;

        /// <summary>A value that may vary; the scripts only give constants.</summary>
        public struct MinMaxCurve
        {
            public float constantMin, constantMax;

            public MinMaxCurve(float constant) { constantMin = constantMax = constant; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        // Like the engine's module structs, a copy still writes to its system.
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public MinMaxCurve rateOverTime { get { return ps.rateOverTime; } set { ps.rateOverTime = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            internal ParticleSystem ps;
            public MinMaxCurve y { get { return ps.velY; } set { ps.velY = value; } }
        }

        public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { ps = this }; } }

        /// <summary>From Play until Stop; a system on an inactive object shows nothing.</summary>
        public bool isPlaying { get { return playing && gameObject.activeInHierarchy; } }

        // As in the engine, Play and Stop also reach the systems on child objects.
        public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = true; }
        public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = false; }
    }

    public sealed class ParticleSystemRenderer : Renderer { }
}
