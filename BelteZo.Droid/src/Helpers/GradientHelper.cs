/*
 * Builds GradientDrawable backgrounds for views from colour resource ids and assigns them as the
 * view's Background. Colour ids are resolved through ContextCompat.GetColor against the view's own
 * context. Corner radii are given in density-independent units and multiplied by the system
 * display density, so 8 at a density of 2.75 becomes 22 pixels. The three later helpers swallow
 * any exception, leaving the previous background in place, because the assignment is their last
 * step.
 */
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;

namespace BelteZo.Droid.Helpers;

public static class GradientHelper
{
    public static void SetLayoutBackgroundGradient(this View layout, int startColorId, int endColorId, float cornerRadius = 8f)
    {
        // Both arguments are colour resource ids and must exist in the view's context, since
        // GetColor resolves them here.
        var startColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, startColorId));
        var endColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, endColorId));

        // The two colours blend evenly from the left edge to the right edge.
        var gradient = new GradientDrawable(GradientDrawable.Orientation.LeftRight, new int[] { startColor, endColor });
        gradient.SetShape(ShapeType.Rectangle);
        gradient.SetCornerRadius(cornerRadius * Android.Content.Res.Resources.System.DisplayMetrics.Density);
        layout.Background = gradient;
    }

    /// <summary>
    /// The border width is used as raw pixels, unlike the radius, which is scaled. The default
    /// border colour of -1 falls back to the background colour.
    /// </summary>
    public static void SetLayoutBackgroundOutlineBorder(
        this View layout,
        int backgroundColor,
        float cornerRadius = 8f,
        int borderColor = -1,
        int outlineBorderWidth = 1)
    {
        var color = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, backgroundColor));
        // -1 is checked before any lookup, so it is never passed to GetColor as a resource id.
        var colorBorder = borderColor == -1 ? color : new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, borderColor));

        var gradient = new GradientDrawable();
        gradient.SetColor(color);
        gradient.SetCornerRadius(cornerRadius * Android.Content.Res.Resources.System.DisplayMetrics.Density);
        // The stroke width goes in as raw pixels, so a width of 1 stays one physical pixel thick
        // on every density.
        gradient.SetStroke(outlineBorderWidth, colorBorder);
        layout.Background = gradient;
    }

    /// <summary>
    /// Plain left-to-right gradient with square corners, since no radius is set. Errors are
    /// swallowed and the old background is kept.
    /// </summary>
    public static void SetQuavoZoLayoutBackgroundGradient(this View layout, int startColorId, int endColorId)
    {
        try
        {
            var startColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, startColorId));
            var endColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, endColorId));

            var gradient = new GradientDrawable(GradientDrawable.Orientation.LeftRight, new int[] { startColor, endColor });
            gradient.SetShape(ShapeType.Rectangle);

            layout.Background = gradient;
        }
        catch
        {

        }
    }

    public static void SetQuavoZoLifeInsuranceCardGradient(this View layout, int startColorId, int endColorId, float cornerRadius = 16f)
    {
        try
        {
            var startColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, startColorId));
            var endColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, endColorId));

            // The start colour is held flat over the first 40% of the width, then blends into the
            // end colour (API 29 and above; older devices get an even blend across three colours).
            float[] colorSequence = new[] { 0.00f, 0.40f, 1.0f };
            var gradient = new GradientDrawable(GradientDrawable.Orientation.LeftRight, new int[] { startColor, startColor, endColor });
            // Colour offsets can only be set from API 29 (Q) onward, so the constructor's three
            // colours act as the fallback on older devices.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
            {
                gradient.SetColors(new int[] { startColor, startColor, endColor }, colorSequence);
            }
            gradient.SetShape(ShapeType.Rectangle);
            gradient.SetCornerRadius(cornerRadius * Android.Content.Res.Resources.System.DisplayMetrics.Density);

            layout.Background = gradient;
        }
        catch
        {

        }
    }

    /// <summary>
    /// Same held-then-blended gradient as the life insurance card, with a default radius of 0 that
    /// gives square corners.
    /// </summary>
    public static void SetQuavoZoOnboardingHeaderGradient(this View layout, int startColorId, int endColorId, float cornerRadius = 0f)
    {
        try
        {
            var startColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, startColorId));
            var endColor = new Android.Graphics.Color(AndroidX.Core.Content.ContextCompat.GetColor(layout.Context, endColorId));

            float[] colorSequence = new[] { 0.00f, 0.40f, 1.0f };
            var gradient = new GradientDrawable(GradientDrawable.Orientation.LeftRight, new int[] { startColor, startColor, endColor });
            // Same API 29 guard as above: older devices get the three-colour even blend without
            // the 40% hold.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
            {
                gradient.SetColors(new int[] { startColor, startColor, endColor }, colorSequence);
            }
            gradient.SetShape(ShapeType.Rectangle);
            gradient.SetCornerRadius(cornerRadius * Android.Content.Res.Resources.System.DisplayMetrics.Density);

            layout.Background = gradient;
        }
        catch
        {

        }
    }
}
