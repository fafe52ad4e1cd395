// Stand-in for spine-unity's SkeletonAnimation (a MonoBehaviour): holds a recording AnimationState; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();
    }
}
