// Stand-in for UnityEngine.GUI: immediate-mode labels; nothing is drawn, the last text is kept in lastLabel for the start program.
namespace UnityEngine
{
    public static class GUI
    {
        /// <summary>The text of the last Label call (null before any).</summary>
        public static string lastLabel;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            lastLabel = text;
        }
    }
}
