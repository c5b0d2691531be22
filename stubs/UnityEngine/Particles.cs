// Stand-in for the Unity engine: ParticleSystem, its modules and ParticleSystemRenderer. No particles
// are simulated or drawn: a system keeps whether it plays and what the scripts set on its modules.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }

    public sealed class ParticleSystem : Component
    {
        bool playing, paused;
        internal bool emissionEnabled = true, velocityEnabled;
        internal MinMaxCurve rateOverTime = 10f, rateOverDistance = 0f;
        internal MinMaxCurve velX = 0f, velY = 0f, velZ = 0f;

        /// <summary>A value that may vary; the scripts only give constants.</summary>
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax;

            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }

            public float constant { get { return constantMax; } set { constantMin = constantMax = value; } }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        /// <summary>Stand-in only, for tests: the particles Emit was asked for (the engine would show them).</summary>
        public int Emitted { get; private set; }

        // Like the engine's module structs, a copy still writes to its system.
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return ps.rateOverTime; } set { ps.rateOverTime = value; } }
            public MinMaxCurve rateOverDistance { get { return ps.rateOverDistance; } set { ps.rateOverDistance = value; } }
        }

        public struct VelocityOverLifetimeModule
        {
            internal ParticleSystem ps;
            public bool enabled { get { return ps.velocityEnabled; } set { ps.velocityEnabled = value; } }
            public MinMaxCurve x { get { return ps.velX; } set { ps.velX = value; } }
            public MinMaxCurve y { get { return ps.velY; } set { ps.velY = value; } }
            public MinMaxCurve z { get { return ps.velZ; } set { ps.velZ = value; } }
        }

        public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { ps = this }; } }

        /// <summary>From Play until Stop or Pause; a system on an inactive object shows nothing.</summary>
        public bool isPlaying { get { return playing && !paused && gameObject.activeInHierarchy; } }
        public bool isPaused { get { return paused; } }
        public bool isStopped { get { return !playing; } }
        public bool isEmitting { get { return isPlaying; } }

        // withChildren, as in the engine, also reaches the systems on child objects.
        public void Play(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) { p.playing = true; p.paused = false; } }
        public void Stop(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.playing = p.paused = false; }
        public void Pause(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) if (p.playing) p.paused = true; }

        /// <summary>Removes the particles shown; the stand-in shows none, so it keeps nothing to clear.</summary>
        public void Clear(bool withChildren = true) { }

        public void Emit(int count) { Emitted += count; }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }

    public sealed class ParticleSystemRenderer : Renderer { }
}
