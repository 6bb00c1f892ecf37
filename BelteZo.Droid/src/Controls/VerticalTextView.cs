/*
 * A TextView subclass registered under a fixed Java class name so Android layouts can refer to it
 * by that name. It adds nothing to the base TextView, and the IntPtr constructor lets the runtime
 * wrap an existing Java instance.
 */
namespace BelteZo.Droid.Controls
{
    using System;
    using Android.Content;
    using Android.Graphics;
    using Android.Runtime;
    using Android.Text;
    using Android.Util;
    using Android.Views;
    using Android.Widget;

    [Register("synotia.droid.controls.VerticalTextView")]
    public class VerticalTextView : TextView
    {
        public VerticalTextView(Context context) : base(context)
        {
        }

        public VerticalTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public VerticalTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected VerticalTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
