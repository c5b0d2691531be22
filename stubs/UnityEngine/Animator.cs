// Stand-in for the Unity engine: Animator. No controller, clips or animation events: it keeps its
// parameters and the state that Play last entered on each layer, for the scripts and tests to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorCullingMode { CullCompletely = 2 }

    public struct AnimatorStateInfo
    {
        internal string state;

        /// <summary>True for the state's name, or its path "Layer.State".</summary>
        public bool IsName(string name)
        {
            if (state == null || name == null) return false;
            return name == state || name.EndsWith("." + state) || state.EndsWith("." + name);
        }
    }

    public sealed class Animator : Behaviour
    {
        // Triggers are bools that stay set until ResetTrigger (no transition consumes them here).
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();

        public float speed { get; set; } = 1f;
        public AnimatorCullingMode cullingMode { get; set; }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetTrigger(string name) { bools[name] = true; }
        public void ResetTrigger(string name) { bools[name] = false; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }

        /// <summary>Enters the state on the base layer.</summary>
        public void Play(string stateName)
        {
            states[0] = new AnimatorStateInfo { state = stateName };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return states.TryGetValue(layerIndex, out AnimatorStateInfo s) ? s : new AnimatorStateInfo();
        }

        /// <summary>Leaves recorder playback mode; the stand-in records nothing, so there is nothing to stop.</summary>
        public void StopPlayback() { }
    }
}
