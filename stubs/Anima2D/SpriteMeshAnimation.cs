// Stand-in for the Anima2D plugin: SpriteMeshAnimation, which picks one of a sprite mesh's frames
// (the hero's skins). Renderer-side and plain: it keeps the frame and which one is shown.
using UnityEngine;

namespace Anima2D
{
    public class SpriteMeshAnimation : MonoBehaviour
    {
        private int m_Frame;

        public int frame
        {
            get { return m_Frame; }
            set { m_Frame = value; }
        }

        /// <summary>Stand-in only, for tests: the frame that the last SetSkin put on screen (-1 before).</summary>
        public int shownFrame = -1;

        public void SetSkin()
        {
            shownFrame = m_Frame;
        }
    }
}
