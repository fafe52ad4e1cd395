// Stand-in for spine-unity's SkeletonGraphic (a UI MaskableGraphic): holds a recording AnimationState and Skeleton; nothing is drawn.
using UnityEngine.UI;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        // Serialized, so an instantiated copy starts with the same recorded animations and skin.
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
