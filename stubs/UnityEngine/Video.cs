// Stand-in for the Unity engine's video playback (UnityEngine.Video), plain: a VideoPlayer keeps its
// clip and settings and whether it plays; no frames are decoded or shown.
namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }

    public sealed class VideoClip : Object
    {
        public double length { get; set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;
        public event EventHandler started;
        public event EventHandler prepareCompleted;

        public VideoSource source { get; set; }
        public VideoClip clip { get; set; }
        public string url { get; set; } = "";
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isPrepared { get; private set; }
        public double time { get; set; }

        public void Prepare()
        {
            if (isPrepared) return;
            isPrepared = true;
            prepareCompleted?.Invoke(this);
        }

        public void Play()
        {
            if (isPlaying) return;
            Prepare();
            isPlaying = true;
            isPaused = false;
            started?.Invoke(this);
        }

        public void Pause()
        {
            if (!isPlaying) return;
            isPlaying = false;
            isPaused = true;
        }

        public void Stop()
        {
            isPlaying = isPaused = isPrepared = false;
            time = 0;
        }

        /// <summary>
        /// Stand-in only (no video advances here): what the engine does when playback reaches the end
        /// of the clip. Raises loopPointReached; the player starts over if isLooping, and stops
        /// otherwise.
        /// </summary>
        public void ReachLoopPoint()
        {
            time = 0;
            if (!isLooping) { isPlaying = false; isPaused = false; }
            loopPointReached?.Invoke(this);
        }
    }
}
