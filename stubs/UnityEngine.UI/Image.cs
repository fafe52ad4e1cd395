// Stand-in for UnityEngine.UI.Image: sprite and fillAmount (clamped 0..1); nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        /// <summary>0..1 (values outside are clamped, as in Unity); 1 by default.</summary>
        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }
    }
}
