/*
 * Adds spacing_m of bottom space below the last adapter item only, so the list ends with a gap.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Controls
{
	public class MainMenuBottomOffsetDecorator : RecyclerView.ItemDecoration
	{
		private readonly int _offset;

		public MainMenuBottomOffsetDecorator(Context context)
		{
			_offset = context.Resources.GetDimensionPixelSize(Resource.Dimension.spacing_m);
		}

		public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
		{
			base.GetItemOffsets(outRect, view, parent, state);

			// For example, with 5 items only the view at adapter position 4 gets the bottom
			// offset.
			var position = parent.GetChildAdapterPosition(view);
			var count = parent.GetAdapter().ItemCount;

			// apply bottom margin for last item
			if (position == count - 1)
			{
				outRect.Bottom = _offset;
			}
		}
	}
}
