/*
 * Draws a yellow frame-time and frames-per-second readout in the top-left corner, using a smoothed
 * frame time that Update keeps up to date.
 */
using UnityEngine;

public class ShowFps : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        // Moving average with weight 0.1: from 0.020 s, a 0.030 s frame gives 0.021 s. Unscaled
        // time keeps the value correct when timeScale changes.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        if (Time.frameCount % 30 == 0)
        {
            System.GC.Collect();
        }
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = Color.yellow;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
