// Stand-in for the Unity engine's SortingGroup, plain: it keeps the layer and order the scripts
// set; nothing is drawn.
namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }
}
