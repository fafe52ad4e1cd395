/*
 * Hooks for animation events: they play the bow-upgrade teleport and glow particles, and open the
 * daily-mission gift.
 */
using UnityEngine;
using Spine.Unity;
public class EventAnimation : MonoBehaviour
{
    [Header("Upgrade Bow")]
    public ParticleSystem teleport;
    public ParticleSystem glow;

    [Header("DailyMission")]
    public SkeletonGraphic skeleton;

    public void PlayTeleport()
    {
        teleport.Play();
    }
    public void PlayGlow()
    {
        glow.Play();
    }
    public void OpenGift()
    {
        // The opening clip plays once on track 0, then the queued looping idle follows with no
        // delay.
        skeleton.AnimationState.SetAnimation(0, "in-time_open", false);
        skeleton.AnimationState.AddAnimation(0, "open_idle", true, 0);
    }
}
