// Stand-in for UnityEngine.UI.Graphic: the base of UI images and texts (colour, raycastTarget); nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        /// <summary>Tint; white by default.</summary>
        public virtual Color color { get; set; } = Color.white;

        /// <summary>Whether the graphic catches pointer events; true by default.</summary>
        public virtual bool raycastTarget { get; set; } = true;
    }
}
