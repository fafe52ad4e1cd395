// Stand-in for spine-unity's SkeletonGraphic (a UI Graphic): holds an AnimationState and a Skeleton; nothing is drawn.
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : Graphic
    {
        Spine.AnimationState animationState = new Spine.AnimationState();
        Spine.Skeleton skeleton = new Spine.Skeleton();

        public Spine.AnimationState AnimationState => animationState;

        public Spine.Skeleton Skeleton => skeleton;

        /// <summary>Would rebuild the mesh; nothing to do here.</summary>
        public void LateUpdate()
        {
        }
    }
}
