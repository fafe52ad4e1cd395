// Stand-in for Spine's Skeleton: the skin and the attachments set on slots are taken and not kept (nothing is drawn or read back).
namespace Spine
{
    public class Skeleton
    {
        public void SetSkin(string skinName) { }

        /// <summary>Back to the setup pose (nothing to do here).</summary>
        public void SetSlotsToSetupPose() { }

        /// <summary>Shows the named attachment in the slot (nothing to do here).</summary>
        public void SetAttachment(string slotName, string attachmentName) { }
    }
}
