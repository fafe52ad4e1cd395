/*
 * Starts the game. It caps the frame rate, lowers wide displays to a 720-pixel-high resolution and
 * writes default saved values on the first run. It then loads scene 1 asynchronously while filling
 * a progress image. The defaults are written in Awake, before Start begins the load, so the loaded
 * scene finds them in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{

    public Image loadingImg;

    private void Awake()
    {
        Application.targetFrameRate = 60;
        // For example, a 2560x1440 screen gives a rate of 1.777…, and 720 × 1.777… rounds to 1280,
        // so the game runs fullscreen at 1280x720. Displays 1280 or fewer pixels wide keep their
        // resolution.
        if (Screen.currentResolution.width > 1280)
        {

            float screenRate = (float)Screen.width / (float)Screen.height;
            Screen.SetResolution(Mathf.RoundToInt(720 * screenRate), 720, true);
        }

        // GetInt returns 0 when the key is missing, so this block runs once. Setting IsFirstPlay
        // to 1 keeps it from running again.
        if (PlayerPrefs.GetInt("IsFirstPlay") == 0)
        {

            List<int> unLockedList = new List<int>();
            unLockedList.Add(0);
            PlayerPrefsX.SetIntArray("BowUnlocked", unLockedList.ToArray());

            PlayerPrefs.SetInt("IsFirstPlay", 1);
            PlayerPrefs.SetInt("Day", 0);
            PlayerPrefs.SetString("LastOpenDay", System.DateTime.Now.Date.ToString());
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("Audio", 1);
            PlayerPrefs.SetInt("Level", 1);
            PlayerPrefs.SetInt("BestScore", 0);

            ObscuredPrefs.SetInt("Gold", 0);
            PlayerPrefs.SetInt("IsVipAccess", 0);

            // Stores language 1 for Russian, 2 for German and 3 for any other system language.
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                PlayerPrefs.SetInt("Language", 1);
            }
            else if (Application.systemLanguage == SystemLanguage.German)
            {
                PlayerPrefs.SetInt("Language", 2);
            }
            else
            {
                PlayerPrefs.SetInt("Language", 3);
            }

            PlayerPrefs.SetInt("MaxLevel", 20);
            PlayerPrefs.SetInt("Heal", 1);
            PlayerPrefs.SetInt("Shield", 1);
            PlayerPrefs.SetInt("TimeOfGift", 5);
            PlayerPrefs.SetInt("TrippleArrow", 0);
            PlayerPrefs.SetInt("FireArrow", 0);
            PlayerPrefs.SetInt("IceArrow", 0);
            PlayerPrefs.SetInt("BombArrow", 0);
            PlayerPrefs.SetInt("CurBow", 0);
            PlayerPrefs.SetInt("CurOutfit", -1);
        }

    }

    private void Start()
    {
        LoadLevel(1);
    }

    public void LoadLevel(int scene)
    {
        StartCoroutine(LoadAsyncGame(scene));
    }

    IEnumerator LoadAsyncGame(int scene)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(scene);
        // With activation held back, progress stops at 0.9 until activation is allowed. The exact
        // 0.9f check depends on this, and isDone becomes true only after the scene activates.
        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            float loadingFill = operation.progress;

            loadingImg.fillAmount = loadingFill;

            if (loadingFill == 0.9f)
            {
                loadingImg.fillAmount = 1f;

                operation.allowSceneActivation = true;
            }

            yield return null;
        }


    }



}
