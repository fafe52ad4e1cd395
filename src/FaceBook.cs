/*
 * Opens external social and store pages through Application.OpenURL, and shares a screenshot.
 * ShareGame starts a coroutine that copies the screen into an RGB24 texture and writes it as PNG
 * to the temporary cache. It then hands the file to NativeShare with the store link as subject.
 * instance is set in every Awake, so the last one to wake wins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class FaceBook : MonoBehaviour
{
    public static FaceBook instance;
    private const string RatingURLIOS = "itms://itunes.apple.com/us/app/apple-store/id0000000000?mt=8";
    private const string RatingURLAndroid = "http://play.google.com/store/apps/details?id=com.example.mrbow";
    private void Awake()
    {
        instance = this;
    }
    public void OpenFacebookPage()
    {
        Application.OpenURL("https://www.facebook.com/Sample-Studio-Page");
    }
    public void OpenInstaPage()
    {
        Application.OpenURL("https://www.instagram.com/sample_studio_page/");
    }
    public void RateGame()
    {
        Application.OpenURL(RatingURLAndroid);
    }

    public void ShareGame()
    {
        StartCoroutine(TakeSSAndShare());
    }
    private IEnumerator TakeSSAndShare()
    {
        // ReadPixels reads the finished frame only after rendering, hence the end-of-frame wait.
        yield return new WaitForEndOfFrame();

        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        // The same file name is reused, so each share overwrites the previous image.
        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // To avoid memory leaks
        Destroy(ss);

        new NativeShare().AddFile(filePath)
           .SetSubject(RatingURLAndroid).SetText("Game_Name_Here")
            .Share();
    }

}
