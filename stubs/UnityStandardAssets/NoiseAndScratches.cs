// Stand-in for Unity's Standard Assets image effect NoiseAndScratches (film grain on the camera).
// Renderer-side and plain: it keeps its settings; `enabled` turns it on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class NoiseAndScratches : MonoBehaviour
    {
        public bool monochrome;
        public float grainIntensityMin;
        public float grainIntensityMax;
        public float grainSize;
    }
}
