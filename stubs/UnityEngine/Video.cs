// Stand-in for the Unity engine's video playback (UnityEngine.Video), plain: the scripts only hold a
// VideoPlayer; no frames are decoded or shown.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour { }
}
