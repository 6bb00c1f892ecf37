/*
 * A ProgressBar that always runs in indeterminate mode and tints its spinning drawable during
 * construction. The tint colour comes from a styled attribute and falls back to the app's primary
 * colour. Show switches the bar between visible and gone.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Util;
using Android.Widget;
using AndroidX.Core.Graphics.Drawable;
using LibraryResources = BelteZo.Droid.Resource;
using PorterDuffMode = Android.Graphics.PorterDuff.Mode;

namespace BelteZo.Droid.Controls
{
    public class ElriFen : ProgressBar
    {
        /// <summary>
        /// The single entry in the attribute array that Init reads, so index 0 of the resulting
        /// TypedArray refers to it.
        /// </summary>
        private const int ProgressColorAttribute = 16843881;

        #region Constructor(s)

        protected ElriFen(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ElriFen(Context context) : this(context, null) { }

        public ElriFen(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public ElriFen(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs, defStyleAttr);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Null counts as false and hides the bar. Gone rather than invisible frees the bar's
        /// space, and BringToFront keeps a visible bar above its sibling views.
        /// </summary>
        public void Show(bool? show)
        {
            var visible = show.GetValueOrDefault();

            Indeterminate = true;
            Visibility = visible ? ViewStates.Visible : ViewStates.Gone;

            if (visible) BringToFront();
        }

        #endregion

        #region Helpers

        private void Init(Context context, IAttributeSet attrs, int defStyleAttr)
        {
            TypedArray a = null;

            try
            {
                a = context.ObtainStyledAttributes(attrs, new int[] { ProgressColorAttribute }, defStyleAttr, 0);

                // The primary colour is used both when the attribute is unset and when no
                // TypedArray is returned.
                var progressColor = a?.GetColor(0, Helpers.ResourceHelpers.GetColor(context, LibraryResources.Color.colorprimary)) ?? Helpers.ResourceHelpers.GetColor(context, LibraryResources.Color.colorprimary);

                SetIndeterminateTint(progressColor);
            }
            catch (Exception ex)
            {
                // A failure is only logged and leaves the drawable untinted.
                Android.Util.Log.Error(Class.Name, ex.Message);
            }
            finally
            {
                a?.Dispose();
            }
        }

        /// <summary>
        /// Chooses the tinting method by API level: a BlendModeColorFilter on newer levels, a
        /// DrawableCompat tint on a wrapped drawable that is then unwrapped on the oldest levels,
        /// and a PorterDuff filter in between. SrcIn keeps the drawable's shape and replaces its
        /// colour.
        /// </summary>
        public void SetIndeterminateTint(Color indeterminateTint)
        {
            if (Helpers.SdkVersionHelpers.RunningAboveApi29())
                IndeterminateDrawable?.SetColorFilter(new BlendModeColorFilter(indeterminateTint, BlendMode.SrcIn));
            else if (Helpers.SdkVersionHelpers.RunningBelowApi21())
            {
                var indeterminateDrawable = DrawableCompat.Wrap(IndeterminateDrawable);

                DrawableCompat.SetTint(indeterminateDrawable, (int)indeterminateTint);

                IndeterminateDrawable = DrawableCompat.Unwrap(indeterminateDrawable);
            }
            else
                IndeterminateDrawable?.SetColorFilter(indeterminateTint, PorterDuffMode.SrcIn);
        }

        #endregion
    }
}
