// Stand-in for spine-unity's SkeletonAnimation (a MonoBehaviour): holds an AnimationState; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state = new Spine.AnimationState();
    }
}
