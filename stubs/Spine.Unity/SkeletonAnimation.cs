// Stand-in for spine-unity's SkeletonAnimation (a MonoBehaviour): holds an AnimationState and a Skeleton; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();

        public Spine.Skeleton Skeleton { get; } = new Spine.Skeleton();
    }
}
