/*
 * A RecyclerView decoration that draws a divider drawable below each attached item, plus one more
 * above the first child, spanning the list's width between its left and right padding.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.RecyclerView.Widget;
using LibraryResources = BelteZo.Droid.Resource;

namespace BelteZo.Droid.Controls
{
    public class FullDividerItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly Drawable _drawable;

        public FullDividerItemDecoration(Context context)
        {
            _drawable = Helpers.ResourceHelpers.GetDrawable(context, LibraryResources.Drawable.separatorbluelinegray);
        }

        /// <summary>
        /// When the drawable could not be loaded, only the default drawing runs.
        /// </summary>
        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            if (_drawable == null)
            {
                base.OnDraw(c, parent, state);
                return;
            }

            var adapter = parent.GetAdapter();
            
            if (adapter == null) 
                return;

            var itemCount = adapter.ItemCount;

            for (var i = 0; i < itemCount; i++)
                DrawDividerAt(i, c, parent);
            
        }

        /// <summary>
        /// The index is a child index, so only attached views get a divider. Example: a child
        /// bottom of 100, bottom margin 4 and intrinsic height 2 give a divider from 104 to 106;
        /// the variable named top holds the lower edge.
        /// </summary>
        private void DrawDividerAt(int index, Canvas c, RecyclerView parent)
        {
            var child = parent.GetChildAt(index);
            
            if (child == null) 
                return;

            var left = parent.PaddingLeft;
            var right = parent.Width - parent.PaddingRight;
            
            var layoutParams = (RecyclerView.LayoutParams)child.LayoutParameters;
            var bottom = child.Bottom + layoutParams.BottomMargin;
            var top = bottom + _drawable.IntrinsicHeight;

            _drawable.SetBounds(left, bottom, right, top);
            _drawable.Draw(c);

            if (index != 0) 
                return;

            bottom = child.Top + layoutParams.TopMargin;
            top = bottom + _drawable.IntrinsicHeight;

            _drawable.SetBounds(left, bottom, right, top);
            _drawable.Draw(c);
        }
    }
}
