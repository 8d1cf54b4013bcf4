// Plain stand-in for spine-csharp 2.x (Spine): the skeleton's tint, flip and attachments as plain
// state (nothing is drawn), plus the types the library files in src/Spine name.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        readonly Dictionary<string, string> attachments = new Dictionary<string, string>();

        // Public properties so HOTween can tween "A" (the assassin's fade).
        public float R { get; set; } = 1f;
        public float G { get; set; } = 1f;
        public float B { get; set; } = 1f;
        public float A { get; set; } = 1f;
        public bool FlipX { get; set; }

        /// <summary>Shows attachmentName in slotName (null empties the slot).</summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            attachments[slotName] = attachmentName;
        }
    }

    public class Skin
    {
    }

    public class AtlasPage
    {
    }

    public abstract class Attachment
    {
    }

    public class RegionAttachment : Attachment
    {
    }

    public class MeshAttachment : Attachment
    {
    }

    public class SkinnedMeshAttachment : Attachment
    {
    }

    public class BoundingBoxAttachment : Attachment
    {
    }
}
