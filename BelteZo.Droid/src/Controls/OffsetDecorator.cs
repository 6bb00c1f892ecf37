/*
 * Separates list items vertically using the offset converted at construction. Every item except
 * the first gets the offset above it, and every item except the last gets it below, so two
 * neighbouring items end up twice the offset apart.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
	// Override-Allowed
	public class OffsetDecorator : RecyclerView.ItemDecoration
	{
		private readonly int _offset;

		public OffsetDecorator(Context context, int offset)
		{
			_offset = DisplayHelpers.ConvertDpToPixelsByXdpi(context, offset);
		}

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
		{
			base.GetItemOffsets(outRect, view, parent, state);

			var itemPosition = parent.GetChildAdapterPosition(view);
			// The list must have an adapter when offsets are requested. With a single item,
			// position 0 is both first and last and gets no gaps.
			var itemCount = parent.GetAdapter().ItemCount;

			if (itemPosition != 0)
				outRect.Top = _offset;

			if (itemPosition != itemCount - 1)
				outRect.Bottom = _offset;
		}
	}
}
