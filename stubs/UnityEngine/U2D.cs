// Stand-in for the Unity engine's Sprite Shape package, plain: shapes keep their renderer
// settings and the shape asset the scripts give them; nothing is drawn.
namespace UnityEngine.U2D
{
    public class SpriteShape : Object { }

    public class SpriteShapeRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    [RequireComponent(typeof(SpriteShapeRenderer))]
    public class SpriteShapeController : MonoBehaviour
    {
        public SpriteShape spriteShape { get; set; }
        public SpriteShapeRenderer spriteShapeRenderer { get { return GetComponent<SpriteShapeRenderer>(); } }
    }
}
