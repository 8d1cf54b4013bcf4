/*
 * Attachment kinds numbered 0 to 3, matching the four AttachmentLoader factory methods.
 */
namespace Spine {

	public enum AttachmentType {
		region,
		boundingbox,
		mesh,
		skinnedmesh
	}

}
