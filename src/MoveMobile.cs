/*
 * On wake, sets the CanvasScaler on this object to match height on screens wider than 16:9 and
 * width otherwise; for example, 2340 by 1080 (about 2.17) matches height.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveMobile : MonoBehaviour
{
    private Vector2 start;
    private Transform rt;
    private CanvasScaler canvasScaler;
    private float scaler;
    private float width;
    private float height;

    private void Awake()
    {
        height = Screen.height;
        width = Screen.width;
        rt = GetComponent<Transform>();
        canvasScaler = GetComponent<CanvasScaler>();
        if (width / height > (16f / 9f))
        {
            canvasScaler.matchWidthOrHeight = 1f;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0f;
        }
    }

}
