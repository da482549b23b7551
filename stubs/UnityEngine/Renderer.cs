// Stand-in for the Unity engine (UnityEngine.Renderer, SpriteRenderer, SkinnedMeshRenderer): drawing state only (nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }
}
