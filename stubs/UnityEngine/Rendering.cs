// Stand-in for UnityEngine's renderers: Renderer, SpriteRenderer, MeshRenderer, LineRenderer and TrailRenderer; they only hold state (sorting, colour, sprite, point count).
namespace UnityEngine
{
    public class Renderer : Component
    {
        bool m_Enabled = true;

        /// <summary>A renderer is a Component with its own enabled flag (not a Behaviour), as in Unity.</summary>
        public bool enabled
        {
            get => m_Enabled;
            set => m_Enabled = value;
        }

        internal override bool IsEnabled => m_Enabled;

        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        /// <summary>White by default.</summary>
        public Color color { get; set; } = Color.white;
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class LineRenderer : Renderer
    {
        // Two points by default, as in Unity.
        int m_Count = 2;

        public bool useWorldSpace { get; set; } = true;

        public int positionCount
        {
            get => m_Count;
            set => m_Count = value < 0 ? 0 : value;
        }

        /// <summary>An index outside 0..positionCount-1 logs an error, as in Unity. The points are not kept: nothing reads them.</summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Count) Debug.LogError("LineRenderer.SetPosition index out of bounds!");
        }
    }

    public sealed class TrailRenderer : Renderer
    {
        /// <summary>No trail is kept here: nothing to clear.</summary>
        public void Clear() { }
    }
}
