// Stand-in for UnityEngine.UI.CanvasScaler: holds matchWidthOrHeight; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }
}
