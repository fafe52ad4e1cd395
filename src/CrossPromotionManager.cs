/*
 * Shows cross-promotion content taken from CrossPromotionController.instance. This covers an app
 * icon or banner, turned into a sprite on a given Image, an optional video, and a link that opens
 * on click. Each Show method hides the element's parent object when the controller has nothing for
 * it. The first instance is stored in the static instance field, and the object survives scene
 * loads.
 */
using UnityEngine;
using UnityEngine.Video;
using LormeTix.CrossPromotion;
using UnityEngine.UI;

public class CrossPromotionManager : MonoBehaviour
{
    public static CrossPromotionManager instance;
    public Image sprIconMainPanel;
    public Image sprIconWinGame;
    public Image sprIconLoseGame;
    public Image sprBannerLoseGame;
    public Image sprIconRevive;
    public VideoPlayer videoPlayer;
    public MeshRenderer meshVideo;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Every copy is kept across scene loads, but only the first one becomes instance.
        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        // The video is only considered when its panel is inactive at start, so a panel left active
        // in the scene does not trigger it.
        if (!videoPlayer.transform.parent.gameObject.activeSelf)
        {
            ShowVideo111();
        }
    }



    public void ShowVideo111()
    {
        // The video plays only when promotion is enabled and EnableVideoOnStart is non-zero. When
        // promotion is disabled, the whole video panel is hidden instead.
        if (CrossPromotionController.instance.EnableCrossPromotion)
        {
            if (CrossPromotionController.instance.EnableVideoOnStart != 0)
            {
                ResizeVideo();
                ShowVideo();

            }
        }
        else
        {
            videoPlayer.transform.parent.gameObject.SetActive(false);
        }
    }


    public void ResizeVideo()
    {
        // Scales the video's first child to the shorter side of the screen on both axes, so it
        // stays square: a 1080x1920 portrait screen gives 1080x1080.
        if (Screen.width < Screen.height)
        {
            videoPlayer.transform.GetChild(0).localScale = new Vector3(Screen.width, Screen.width, 1);
        }
        else
        {
            videoPlayer.transform.GetChild(0).localScale = new Vector3(Screen.height, Screen.height, 1);
        }
    }

    public void ShowIcon(Image icon)
    {
        Debug.Log("Show Icon");
        Texture2D icon_promotion = CrossPromotionController.instance.appIcon;
        if (icon_promotion == null)
        {
            Debug.Log("No Icon");
            icon.transform.parent.gameObject.SetActive(false);
        }
        else
        {

            // The sprite covers the whole texture and has a centred pivot, and a new sprite is
            // created on every call.
            icon.sprite = Sprite.Create(icon_promotion, new Rect(0, 0, icon_promotion.width, icon_promotion.height), new Vector2(0.5f, 0.5f));
            icon.transform.parent.gameObject.SetActive(true);
        }
    }

    public void ShowBanner(Image banner)
    {
        Debug.Log("Show Banner");
        Texture2D banner_promotion = CrossPromotionController.instance.appBanner;
        if (banner_promotion == null)
        {
            Debug.Log("No Banner");
            banner.transform.parent.gameObject.SetActive(false);

        }
        else
        {
            banner.sprite = Sprite.Create(banner_promotion, new Rect(0, 0, banner_promotion.width, banner_promotion.height), new Vector2(0.5f, 0.5f));
            banner.transform.parent.gameObject.SetActive(true);
        }
    }

    public void ShowVideo()
    {
        // An empty or null video URL hides the video panel instead of playing it.
        if (string.IsNullOrEmpty(CrossPromotionController.instance.GetVideoURL()))
        {
            Debug.Log("No Video");
            videoPlayer.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("Video");
            meshVideo.sortingLayerName = "UI";
            meshVideo.sortingLayerID = 3;
            
            videoPlayer.transform.parent.gameObject.SetActive(true);
            videoPlayer.url = CrossPromotionController.instance.GetVideoURL();
                videoPlayer.Play();
        }
    }

    public void clickCrossPromotionGame()
    {
        string _url = CrossPromotionController.instance.QuickLink;
        // An empty QuickLink opens nothing.
        if (!_url.Equals(string.Empty))
        {
            Application.OpenURL(_url);
        }
    }
    /// <summary>
    /// Hides the video panel only; the player itself is not stopped here.
    /// </summary>
    public void PressedCloseVideo()
    {
        videoPlayer.transform.parent.gameObject.SetActive(false);
    }
}
