// Stand-in for UnityEngine.UI.Text: holds its string; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        string m_Text = "";

        /// <summary>Never null: setting null stores "".</summary>
        public virtual string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }
    }
}
