/*
 * Captures the screen as a PNG in the temporary cache folder and passes the file to NativeShare.
 * Share starts the capture coroutine, and isBusy ignores further calls until that capture has
 * finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ShareScreenShot : MonoBehaviour
{
    public static ShareScreenShot instance;
    bool isBusy;

    private void Awake()
    {
        instance = this;
    }

    public void Share()
    {
        if (!isBusy)
        {
            StartCoroutine(TakeSSAndShare());
        }
    }

    IEnumerator TakeSSAndShare()
    {
        isBusy = true;
        // Pixels can only be read once the frame has finished rendering, so the capture waits for
        // the end of the frame.
        yield return new WaitForEndOfFrame();
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();
        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(filePath, ss.EncodeToPNG());
        // To avoid memory leaks
        Destroy(ss);
        new NativeShare().AddFile(filePath).SetSubject("Subject goes here").SetText("Hello world!").Share();
        isBusy = false;
    }
}
