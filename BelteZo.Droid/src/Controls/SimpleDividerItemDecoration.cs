/*
 * Draws a drawable divider under list items across the list's padded width, with the option to
 * leave out the divider after the last item. Without a drawable it defers entirely to the default
 * decoration drawing.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

using AndroidX.RecyclerView.Widget;

using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
	// Override-Allowed
	public class SimpleDividerItemDecoration : RecyclerView.ItemDecoration
	{
		private readonly Drawable _drawable;
		private readonly bool _hideForLastItem;

		public SimpleDividerItemDecoration(Context context, int itemDividerResourceId, bool hideForLastItem)
		{
			_drawable = ResourceHelpers.GetDrawable(context, itemDividerResourceId);
			_hideForLastItem = hideForLastItem;
		}

		// ----------------------------------------------------------------
		// OVERRIDES
		// ----------------------------------------------------------------

		public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
		{
			if (_drawable is null)
			{
				base.OnDraw(c, parent, state);
				return;
			}

			var adapter = parent.GetAdapter();

			if (adapter is null)
			{
				return;
			}

			var itemsCount = adapter.ItemCount;

			for (var i = 0; i < itemsCount; i++)
			{
				var drawDivider = true;

				// Only the last index consults the flag; every other index always draws a divider.
				if (i == itemsCount - 1)
				{
					drawDivider = !_hideForLastItem;
				}

				if (drawDivider)
				{
					DrawDividerAt(i, c, parent);
				}
				else
				{
					base.OnDraw(c, parent, state);
				}
			}
		}

		// ----------------------------------------------------------------
		// PRIVATE API
		// ----------------------------------------------------------------

		private void DrawDividerAt(int index, Canvas c, RecyclerView parent)
		{
			var childView = parent.GetChildAt(index);

			// An index with no attached child view draws nothing.
			if (childView is null)
			{
				return;
			}

			var dividerLeft = parent.PaddingLeft;
			var dividerRight = parent.Width - parent.PaddingRight;

			var viewParams = (RecyclerView.LayoutParams)childView.LayoutParameters;
			// The divider begins below the child's bottom margin and is as tall as the drawable's
			// intrinsic height. For example, a child at bottom 200 with margin 8 and a 2-pixel
			// drawable gets a divider from 208 to 210.
			var dividerTop = childView.Bottom + viewParams.BottomMargin;
			var dividerBottom = dividerTop + _drawable.IntrinsicHeight;

			_drawable.SetBounds(dividerLeft, dividerTop, dividerRight, dividerBottom);
			_drawable.Draw(c);
		}
	}
}
