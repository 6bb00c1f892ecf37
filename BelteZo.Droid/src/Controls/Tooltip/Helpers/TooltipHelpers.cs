/*
 * Geometry and compatibility helpers for tooltips. They compute view rectangles in screen or
 * window coordinates, convert between pixels and dp, map tooltip gravity to an indicator side and
 * an animation property, and pick API-level branches for listener removal and text appearance.
 * View-based helpers return null or do nothing when given a null view.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
using Math = Java.Lang.Math;

namespace BelteZo.Droid.Controls.Tooltip.Helpers
{
    public static class TooltipHelpers
    {
        public static RectF CalculateRectOnScreen(this View view)
        {
            if (view == null)
            {
                return null;
            }

            // The location array receives the view's top-left x and y. The rectangle then spans
            // the measured size, so a view at (100, 200) measuring 300x50 gives (100, 200, 400,
            // 250). An unmeasured view gives a rectangle with zero area.
            int[] location = new int[2];
            view.GetLocationOnScreen(location);

            return new RectF(location[0], location[1], location[0] + view.MeasuredWidth, location[1] + view.MeasuredHeight);
        }

        public static RectF CalculateRectInWindow(this View view)
        {
            if (view == null)
            {
                return null;
            }

            int[] location = new int[2];
            // Same as the screen version, but relative to the view's window. The two differ when
            // the window is not placed at the screen origin.
            view.GetLocationInWindow(location);

            return new RectF(location[0], location[1], location[0] + view.MeasuredWidth, location[1] + view.MeasuredHeight);
        }

        public static int ConvertPixelsToDp(Context context, int pixels)
        {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            // Divides by Xdpi/160, where DensityDefault is 160. With Xdpi 320, 300 pixels become
            // 150 dp. Java's Math.Round on a float returns an int.
            return Math.Round(pixels / (metrics.Xdpi / (float)DisplayMetrics.DensityDefault));
        }

        public static int ConvertDpToPixels(Context context, int dp)
        {
            DisplayMetrics metrics = context.Resources.DisplayMetrics;
            // Multiplies by DensityDpi/160; at 480 dpi the factor is 3, so 16 dp becomes 48
            // pixels.
            return Math.Round(dp * ((int)metrics.DensityDpi / (float)DisplayMetrics.DensityDefault));
        }

        public static void SetWidth(this View view, float width)
        {
            if (view == null)
            {
                return;
            }

            // A view without layout parameters gets new ones that use its current Height. Existing
            // parameters keep their height, and only the width changes, truncated to an int.
            ViewGroup.LayoutParams layoutParameters = view.LayoutParameters ?? new ViewGroup.LayoutParams((int)width, view.Height);

            layoutParameters.Width = (int)width;

            view.LayoutParameters = layoutParameters;
        }

        public static IndicatorDirection GetIndicatorDirectionFromGravity(this GravityFlags tooltipGravity)
        {
            // Matches exact flag values only, so combined gravities such as Top|Start fall to the
            // default Top. Each listed gravity maps to the opposite indicator side, and Center is
            // treated like Bottom.
            switch (tooltipGravity)
            {
                case GravityFlags.Start:
                    return IndicatorDirection.Right;
                case GravityFlags.End:
                    return IndicatorDirection.Left;
                case GravityFlags.Top:
                    return IndicatorDirection.Bottom;
                case GravityFlags.Bottom:
                case GravityFlags.Center:
                    return IndicatorDirection.Top;
                default:
                    return IndicatorDirection.Top;
            }
        }

        public static string GetTranslationPropertyFromGravity(this GravityFlags tooltipGravity)
        {
            // Start and End move along the x axis; every other gravity uses translationY.
            if (tooltipGravity == GravityFlags.Start || tooltipGravity == GravityFlags.End)
            {
                return "translationX";
            }

            return "translationY";
        }

        private static ViewGroup.MarginLayoutParams GetMarginLayoutParams(View view)
        {
            if (view == null)
            {
                return null;
            }

            ViewGroup.LayoutParams layoutParameters = view.LayoutParameters;

            if (layoutParameters != null)
            {
                // Existing margin parameters are returned as they are. Other parameters are copied
                // into a new MarginLayoutParams, and the caller must assign that copy back to the
                // view for it to take effect.
                return layoutParameters is ViewGroup.MarginLayoutParams marginLayoutParameters ? marginLayoutParameters : new ViewGroup.MarginLayoutParams(layoutParameters);
            }

            return new ViewGroup.MarginLayoutParams(view.Width, view.Height);
        }

        public static void RemoveOnGlobalLayoutListener(this View view, ViewTreeObserver.IOnGlobalLayoutListener listener)
        {
            if (listener == null || view == null)
            {
                return;
            }

            // API 16 introduced RemoveOnGlobalLayoutListener; older levels only have the older
            // method name.
            if ((int)Build.VERSION.SdkInt >= 16)
            {
                view.ViewTreeObserver.RemoveOnGlobalLayoutListener(listener);
            }
            else
            {
                view.ViewTreeObserver.RemoveGlobalOnLayoutListener(listener);
            }
        }

        public static void SetTextAppearance(TextView tv, int textAppearanceRes)
        {
            if (tv == null)
            {
                return;
            }

            // API 23 (M) added the overload without a Context; earlier levels need the text view's
            // own context.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                tv.SetTextAppearance(textAppearanceRes);
            }
            else
            {
                tv.SetTextAppearance(tv.Context, textAppearanceRes);
            }
        }

        public static ViewGroup FindFrameLayout(this View anchorView)
        {
            if (anchorView == null)
            {
                return null;
            }

            ViewGroup v = (ViewGroup)anchorView.RootView;

            // Returns the root's single child when that child is a FrameLayout. In every other
            // case it returns the root itself.
            if (v.ChildCount == 1)
            {
                if (v.GetChildAt(0) is FrameLayout frameLayout)
                {
                    v = frameLayout;
                }
            }

            return v;
        }
    }
}
