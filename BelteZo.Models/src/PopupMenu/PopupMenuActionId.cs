/*
 * Ids for photo popup menu actions. The picture choices run from 1 to 4 and Cancel is -1, so the
 * enum's default of 0 matches no member.
 */
namespace BelteZo.Models.PopupMenu
{
	public enum PopupMenuActionId
	{
		TakePhotoFront = 1,
		SelectPictureFromGallery = 2,
		SelectPictureFromFiles = 3,
		TakePhotoBack = 4,

		Cancel = -1,
		
	}
}
