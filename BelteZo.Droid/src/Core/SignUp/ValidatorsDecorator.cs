/*
 * Item decoration that gives every RecyclerView row a bottom offset of 10 and no top, left or
 * right offset.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Core.SignUp
{
    public class ValidatorsDecorator : RecyclerView.ItemDecoration
    {
        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            outRect.Set(0, 0, 0, 10);
        }
    }
}
