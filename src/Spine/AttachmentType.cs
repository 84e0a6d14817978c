/*
 * Attachment kinds numbered 0 to 3: region, boundingbox, mesh and skinnedmesh.
 */
namespace Spine {
	public enum AttachmentType { region, boundingbox, mesh, skinnedmesh }
}
