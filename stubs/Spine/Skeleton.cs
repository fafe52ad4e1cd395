// Stand-in for Spine's Skeleton: records the skin and the attachments set on slots (nothing is drawn).
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        readonly List<string> slots = new List<string>();
        readonly List<string> attachments = new List<string>();

        /// <summary>Stand-in extra: the name last given to SetSkin, or null.</summary>
        public string SkinName { get; private set; }

        public void SetSkin(string skinName) => SkinName = skinName;

        /// <summary>Back to the setup pose: the attachments set by SetAttachment are cleared.</summary>
        public void SetSlotsToSetupPose()
        {
            slots.Clear();
            attachments.Clear();
        }

        /// <summary>Shows the named attachment in the slot (null clears the slot).</summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            int i = slots.IndexOf(slotName);
            if (attachmentName == null)
            {
                if (i >= 0) { slots.RemoveAt(i); attachments.RemoveAt(i); }
                return;
            }
            if (i >= 0) attachments[i] = attachmentName;
            else
            {
                slots.Add(slotName);
                attachments.Add(attachmentName);
            }
        }

        /// <summary>Stand-in extra: the attachment set on the slot, or null.</summary>
        public string GetAttachmentName(string slotName)
        {
            int i = slots.IndexOf(slotName);
            return i >= 0 ? attachments[i] : null;
        }

        /// <summary>Stand-in extra: the skin and the slot attachments, e.g. "skin set07, arrow=arrow/7, bow=bowl/bow7".</summary>
        public override string ToString()
        {
            var parts = new List<string> { "skin " + (SkinName ?? "(default)") };
            for (int i = 0; i < slots.Count; i++) parts.Add(slots[i] + "=" + attachments[i]);
            return string.Join(", ", parts);
        }
    }
}
