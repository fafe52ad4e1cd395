/*
 * Alternates background music with silence and provides helpers that turn other AudioSources on or
 * off according to GameController's sound and music settings. Update runs two timed phases on
 * curTime: about 36 seconds of playback, then about 10 seconds stopped. Each phase acts only once,
 * on the frame when curTime is exactly 0. The first instance becomes the static instance, but
 * every copy caches its own AudioSource and runs the cycle.
 */
using UnityEngine;

public class SoundAndAudioManager : MonoBehaviour
{
    public static SoundAndAudioManager instance;
    AudioSource audioSourceBG;
    public bool isRunBG = true;
    public float curTime;
    public AudioClip bgNoel;
    public AudioClip bg1;
    public AudioClip bg2, headshot, trungnguoi, trungGo, dead, arrowExplosion, fire, getNewWeapon, coinAdd, spin, ice, attackShield, useShield, heal, blackList, clickButton, clickButtonInfoScroll, openBox, dongDau, scroll, blackListComplete, endGameWin, endGameDraw, endGameLose, upgrade,keoCung,fireGrowBig,fireGrowSmall;
    public AudioSource otherSource;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        audioSourceBG = GetComponent<AudioSource>();
    }


    // Update is called once per frame
    void Update()
    {
        if (isRunBG)
        {
            if (curTime == 0)
            {
                if (GameController.instance.stateGame == StateGame.RunningGame)
                {
                    // Range with integer bounds excludes the upper bound, so bg1 and bg2 each have
                    // an even chance. Outside RunningGame, bgNoel plays instead.
                    switch (UnityEngine.Random.Range(0, 2))
                    {
                        case 0: audioSourceBG.clip = bg1; break;
                        case 1: audioSourceBG.clip = bg2; break;
                        default: break;
                    }
                }
                else
                {
                    audioSourceBG.clip = bgNoel;
                }
                audioSourceBG.Play();
            }

            curTime += Time.deltaTime;
            if (curTime > 36f)
            {
                // Resetting curTime to 0 makes the next frame enter the silent branch and stop the
                // music at once. Setting curTime to 0 from outside restarts the current phase.
                curTime = 0; isRunBG = false;
            }
        }
        else
        {
            if (curTime == 0)
            {
                audioSourceBG.Stop();
            }

            curTime += Time.deltaTime;
            if (curTime > 10f)
            {
                curTime = 0; isRunBG = true;
            }
        }
    }
    //handle audiosource
    public void TurnOnSound(AudioSource audio)
    {
        audio.enabled = true;
        audio.Play();
    }
    public void TurnOffSound(AudioSource audio)
    {
        audio.enabled = false;
    }

    /// <summary>
    /// The sound setting both enables and starts the source. SetAudio, driven by the music setting,
    /// only enables it and leaves playback to the caller.
    /// </summary>
    public void SetSound(AudioSource audio)
    {
        if (GameController.instance.sound == ControlSound.Unmute)
        {
            TurnOnSound(audio);
        }
        else
        {
            TurnOffSound(audio);
        }
    }

    public void SetAudio(AudioSource audio)
    {
        if (GameController.instance.music == ControlSound.Unmute)
        {
            TurnOnAudio(audio);
        }
        else
        {
            TurnOffAudio(audio);
        }
    }

    public void TurnOnAudio(AudioSource audio)
    {
        audio.enabled = true;
    }
    public void TurnOffAudio(AudioSource audio)
    {
        audio.enabled = false;
    }

    //get and sẹt audio cho mỗi source
    public void SetAudioHuman(AudioSource human, AudioClip audio)
    {
        // Replaces the source's clip and restarts playback from the beginning.
        human.clip = audio;
        human.Play();
    }


    public void SetAudioOther(AudioClip audio)
    {
        // Plays only when the music setting is not its enum's zero value.
        if (GameController.instance.music != 0)
        {
            otherSource.clip = audio;
            otherSource.Play();
        }
    }
    public void SetAudioOther(AudioClip audio , AudioSource audioSource)
    {
        if (GameController.instance.music != 0)
        {
            audioSource.clip = audio;
            audioSource.Play();
        }
    }
}
