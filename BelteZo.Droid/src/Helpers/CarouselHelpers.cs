/*
 * Sizes carousel cards from the display width. Width is the display width times a ratio (0.85 by
 * default), height is that width divided by a height-to-width ratio (1.65 by default), and the
 * right margin is the display width times a peek ratio (0.15 by default). Passing 0 for any ratio
 * selects its default. For a display width of 1080 this gives a width of 918, a height of 556 (918
 * / 1.65 = 556.36, rounded) and a margin of 162.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace BelteZo.Droid.Helpers;

public static class CarouselHelpers
{
    private const double _carouselHeightWidthRatio = 1.65;
    private const double _carouselWidthRatio = 0.85;
    private const double _carouselPeakRatio = 0.15;

    public static int GetCarouselHeight(Activity activity, double heightWidthRatio = 0, double widthRatio = 0)
    {
        // The height is derived from the card width, so a custom widthRatio also changes the
        // height.
        var cardWidth = GetCarouselImageWidth(activity, widthRatio);
        if (heightWidthRatio == 0)
        {
            return System.Convert.ToInt32(cardWidth / _carouselHeightWidthRatio);
        }

        return System.Convert.ToInt32(cardWidth / heightWidthRatio);
    }

    public static int GetCarouselImageWidth(Activity activity, double widthRatio = 0)
    {
        var displaySize = activity.GetDisplaySize();
        if (widthRatio == 0)
        {
            return System.Convert.ToInt32(displaySize.Width * _carouselWidthRatio);
        }

        return System.Convert.ToInt32(displaySize.Width * widthRatio);
    }

    public static int GetCarouselRightMargin(Activity activity, double peakRatio = 0)
    {
        var displaySize = activity.GetDisplaySize();
        if (peakRatio == 0)
        {
            return System.Convert.ToInt32(displaySize.Width * _carouselPeakRatio);
        }

        return System.Convert.ToInt32(displaySize.Width * peakRatio);
    }
}
