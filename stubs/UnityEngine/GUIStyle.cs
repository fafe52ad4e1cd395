// Stand-in for UnityEngine.GUIStyle and GUIStyleState: how an OnGUI label would look (alignment, font size, text colour); only held.
using System;

namespace UnityEngine
{
    public class GUIStyle
    {
        GUIStyleState m_Normal = new GUIStyleState();

        public TextAnchor alignment { get; set; }

        /// <summary>0 means the default font size.</summary>
        public int fontSize { get; set; }

        /// <summary>The look of the control in its normal state; never null.</summary>
        public GUIStyleState normal
        {
            get => m_Normal;
            set => m_Normal = value ?? new GUIStyleState();
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
}
