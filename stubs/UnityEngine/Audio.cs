// Stand-in for the Unity engine: audio (AudioSource, AudioClip, AudioListener). No sound output:
// a source keeps its settings and whether it is playing, and records the clips PlayOneShot played.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Sound data. The stand-in holds no samples; a clip is known by its name.</summary>
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        AudioClip current;
        float vol = 1f, pit = 1f;
        bool playing, paused;
        float startedAt;

        /// <summary>Stand-in only, for tests: each clip PlayOneShot played, in order (the engine would sound them; a paused source's once it resumes).</summary>
        public readonly List<AudioClip> OneShots = new List<AudioClip>();
        readonly List<AudioClip> held = new List<AudioClip>();

        public AudioClip clip
        {
            get { return current; }
            set
            {
                // Changing the clip stops what the source was playing.
                if (value != current) playing = paused = false;
                current = value;
            }
        }

        public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
        public float pitch { get { return pit; } set { pit = Mathf.Clamp(value, -3f, 3f); } }
        public float maxDistance { get; set; } = 500f;

        /// <summary>From Play until Stop (or Pause); a source on an inactive object or disabled is silent.</summary>
        public bool isPlaying { get { return playing && !paused && isActiveAndEnabled; } }

        /// <summary>Playback position in seconds: game time since Play, which restarts it (the stand-in has no clip lengths).</summary>
        public float time { get { return playing ? Time.time - startedAt : 0f; } }

        public void Play() { playing = true; paused = false; startedAt = Time.time; Resume(); }
        public void Stop() { playing = paused = false; held.Clear(); }
        public void Pause() { if (playing) paused = true; }
        public void UnPause() { paused = false; Resume(); }

        // One-shots played on a paused source are paused with it: they sound once Play or UnPause resumes it.
        void Resume() { OneShots.AddRange(held); held.Clear(); }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (ReferenceEquals(clip, null)) { Debug.LogError("PlayOneShot was called with a null AudioClip."); return; }
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            (paused ? held : OneShots).Add(clip);
        }
    }

    /// <summary>The ears of the scene; its static volume applies to every source.</summary>
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;

        /// <summary>Stand-in only: Host.Reset puts the global audio settings back.</summary>
        internal static void ResetStandIn() { volume = 1f; }
    }
}
