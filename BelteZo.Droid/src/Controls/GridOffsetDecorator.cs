/*
 * Spaces grid items by giving every item a gap above. Every item also gets a gap on its right
 * except the last column of each row, whose right edge stays flush.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
	public class GridOffsetDecorator : RecyclerView.ItemDecoration
	{
		private readonly int _offset;
		private readonly int _spanCount;

		public GridOffsetDecorator(Context context, int offset, int spanCount)
		{
			_offset = DisplayHelpers.ConvertDpToPixelsByXdpi(context, offset);
			_spanCount = spanCount;
		}

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
		{
			base.GetItemOffsets(outRect, view, parent, state);

			var itemPosition = parent.GetChildAdapterPosition(view);

			// With spanCount 3, positions 2, 5 and 8 close a row and get 0, while the other
			// positions get the offset. A view with no adapter position (-1) also gets 0.
			// spanCount must be non-zero, or the modulo throws.
			var right = (itemPosition + 1) % _spanCount == 0 ? 0 : _offset;

			outRect.Set(0, _offset, right, 0);
		}
	}
}
