/*
 * Item decoration that spaces grid cells evenly. Each item's left and right offsets are derived
 * from its column so that every pair of neighbours ends up separated by the full spacing.
 * includeEdge chooses whether the outer edges and the top of the first row also get that spacing.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.MobileRecharge.LocalRecharge
{
    public class GridSpacingItemDecoration : RecyclerView.ItemDecoration
    {
        private int spanCount;
        private int spacing;
        private bool includeEdge;

        public GridSpacingItemDecoration(Context context,
            int spanCount,
            int spacing,
            bool includeEdge)
        {
            this.spanCount = spanCount;
            // The spacing passes through ConvertDpToPixelsByXdpi before use as the offset.
            this.spacing = DisplayHelpers.ConvertDpToPixelsByXdpi(context, spacing);
            this.includeEdge = includeEdge;
        }

        public override void GetItemOffsets(Rect outRect, 
            View view, 
            RecyclerView parent, 
            RecyclerView.State state)
        {
            var position = parent.GetChildAdapterPosition(view);
            // Gives the column within the row; for example, position 7 with spanCount 3 is column
            // 1.
            var column = position % spanCount;

            if (includeEdge)
            {
                // With spanCount 3 and spacing 12 px, columns 0, 1 and 2 get left 12, 8, 4 and
                // right 4, 8, 12; neighbours add up to 12 and both outer edges get 12. Integer
                // division can shift a pixel when spacing is not a multiple of spanCount.
                outRect.Left = spacing - (column * spacing / spanCount);
                outRect.Right = ((column + 1) * spacing / spanCount);

                // Only the first row gets a top offset, while every item gets bottom spacing below
                // it.
                if (position < spanCount)
                {
                    outRect.Top = spacing;
                }

                outRect.Bottom = spacing;
            }
            else
            {
                // With the same 3 and 12, columns get left 0, 4, 8 and right 8, 4, 0, so the outer
                // edges get nothing and neighbours still add up to 12.
                outRect.Left = column * spacing / spanCount;
                outRect.Right = spacing - ((column + 1) * spacing / spanCount);

                // Rows after the first get top spacing, so gaps appear only between rows.
                if (position >= spanCount)
                {
                    outRect.Top = spacing;
                }
            }
        }
    }
}
