/*
 * Converts dp values to pixels from two different density sources and measures the usable window
 * size of an activity. GetDisplaySize asks SdkVersionHelpers which API path to take. Below API 30
 * it reads the default display's metrics. From API 30 on it takes the window bounds minus the
 * navigation-bar and cutout insets.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace BelteZo.Droid.Helpers
{
    public static class DisplayHelpers
    {
        public static int ConvertDpToPixelsByXdpi(this Context context, int dp)
        {
            var displayMetrics = context.Resources.DisplayMetrics;
            // Scales by the physical Xdpi over the 160 dpi baseline rather than by the density
            // bucket, so at 320 dpi 100 dp becomes 200 px.
            return (int) Math.Round(dp * (displayMetrics.Xdpi / (float)DisplayMetrics.DensityDefault));
        }
        
        /// <summary>
        /// Scales by the bucketed DensityDpi over the 160 baseline and rounds to the nearest pixel,
        /// so on a 480 dpi bucket 100 dp becomes 300 px.
        /// </summary>
        public static int ConvertDpToPixels(Context context, int dp)
        {
            var displayMetrics = context.Resources.DisplayMetrics;
            return (int) Math.Round(dp * ((int)displayMetrics.DensityDpi / (float)DisplayMetrics.DensityDefault));
        }

        public static DisplaySize GetDisplaySize(this Activity activity)
        {
            if (SdkVersionHelpers.RunningBelowApi30())
            {
                var windowManager = activity.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
                var displayMetrics = new DisplayMetrics();
                
                windowManager.DefaultDisplay.GetMetrics(displayMetrics);
                
                var deviceWidth = displayMetrics.WidthPixels;
                var deviceHeight = displayMetrics.HeightPixels;
                return new DisplaySize(deviceWidth, deviceHeight);
            }
            else
            {
                var windowMetrics = activity.WindowManager.CurrentWindowMetrics;
                var windowInsets = windowMetrics.WindowInsets;
                // Insets are read ignoring visibility, so a hidden navigation bar still reduces
                // the size; for example, bounds of 1080x2400 with a 126 px bottom bar and an 80 px
                // top cutout give 1080x2194.
                var insets = windowInsets.GetInsetsIgnoringVisibility(WindowInsets.Type.NavigationBars() | WindowInsets.Type.DisplayCutout());
                var insetsWidth = insets.Right + insets.Left;
                var insetsHeight = insets.Top + insets.Bottom;
                var bounds = windowMetrics.Bounds;
                
                var deviceWidth = bounds.Width() - insetsWidth;
                var deviceHeight = bounds.Height() - insetsHeight;
                return new DisplaySize(deviceWidth, deviceHeight);
            }
        }
    }
}
