/*
 * Replays a firework particle system and its sound every maxTimeSpawn seconds while enabled, and
 * optionally once on enable.
 */
using UnityEngine;

public class FireWorkController : MonoBehaviour
{
    public GameObject fireWork1;
    AudioSource audio;
    [SerializeField]
    private bool isPlayOnFirst;
    private float curTime;
    [SerializeField]
    private float maxTimeSpawn;
    private bool isSpawn;
    private void Awake()
    {
        audio = GetComponent<AudioSource>();
    }
    private void OnEnable()
    {
        if (isPlayOnFirst)
        {
            fireWork1.GetComponent<ParticleSystem>().Play();
            // Before each Play, the source is enabled only when music equals Unmute, which keeps
            // it silent otherwise.
            audio.enabled = GameController.instance.music == ControlSound.Unmute;
            audio.Play();
        }
        // Resetting on each enable makes the first timed burst come maxTimeSpawn seconds later.
        curTime = 0;       
    }
    void Update()
    {
        curTime += Time.deltaTime;
        if (curTime > maxTimeSpawn)
        {
            fireWork1.GetComponent<ParticleSystem>().Play();
            audio.enabled = GameController.instance.music == ControlSound.Unmute;
            audio.Play();
            curTime = 0;
        }
    }
}
