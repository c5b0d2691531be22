// Stand-in for Unity's Standard Assets image effect VignetteAndChromaticAberration (dark screen edges).
// Renderer-side and plain: the scripts only turn it on and off through `enabled`.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
    }
}
