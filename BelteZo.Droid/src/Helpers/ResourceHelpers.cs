/*
 * Resolves Android resources for the app: colors and drawables themed with
 * ThemeHelpers.GetAppTheme, drawable ids looked up by name, a two-digit alpha hex string, and a
 * font span. The color, drawable and id lookups catch their own exceptions and return a fallback
 * (black, null or 0), so callers test the result instead of catching. The name-based helpers all
 * go through GetDrawableIdByDrawableName and treat any id at or below 0 as missing.
 * GetTypefaceSpan picks the platform TypefaceSpan or the private CompatTypefaceSpan by API level.
 */
using BelteZo.Base.Utilities;
using BelteZo.Models;
using AndroidX.Core.Content.Resources;
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Graphics.Drawable;
using Android.Text;
using Android.Text.Style;

namespace BelteZo.Droid.Helpers
{
    public static class ResourceHelpers
    {
        public static Color GetColor(Context context, int colorResourceId)
        {
            // Black is returned when the context is null or the lookup throws, for example on an
            // unknown id.
            var result = Color.Black;
            try
            {
                if (context != null)
                {
                    // The theme is passed so that colors which refer to theme attributes resolve
                    // against the app theme.
                    var color = ResourcesCompat.GetColor(context.Resources, colorResourceId, ThemeHelpers.GetAppTheme());
                    result = new Color(color);
                }
            }
            catch (Exception)
            {
                result = Color.Black;
            }

            return result;
        }

        /// <summary>
        /// Returns null when the context is null or the lookup throws, and ImageHelpers.GetBitmap
        /// uses the result without a null check.
        /// </summary>
        public static Drawable GetDrawable(Context context, int drawableResourceId)
        {
            Drawable result = null;
            try
            {
                if (context != null)
                {
                    result = ResourcesCompat.GetDrawable(context.Resources, drawableResourceId, ThemeHelpers.GetAppTheme());
                    // Below API 21 the drawable is wrapped and mutated so tinting it does not
                    // change the shared cached instance.
                    if (SdkVersionHelpers.RunningBelowApi21())
                        result = DrawableCompat.Wrap(result).Mutate();
                }
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Example: "DE" looks up flag_de, and if no such drawable exists the placeholder id is
        /// returned, so callers always get a drawable id.
        /// </summary>
        public static int GetCountryFlagResourceId(this Context context, string countryCode)
        {
            var resourceId = 0;
            if ((context != null) && !string.IsNullOrWhiteSpace(countryCode))
            {
                // Flag names follow flag_<code> in lower case; a missing flag falls back to the
                // not-selected placeholder.
                var flagDrawableName = string.Format("flag_{0}", countryCode.ToLowerInvariant());
                resourceId = GetDrawableIdByDrawableName(context, flagDrawableName);
            }
            
            // This also covers a null context or a blank code, both of which leave resourceId at
            // 0.
            if (resourceId <= 0)
                resourceId = Resource.Drawable.not_selected_with_border;
            
            return resourceId;
        }

        /// <summary>
        /// A null context returns 0 before any lookup, and the enum value goes through ToString, so
        /// the lookup follows the member name exactly.
        /// </summary>
        public static int GetMobileOperatorLogo(Context context, MobileOperators mobileOperator)
        {
            if (context == null)
                return 0;
            
            // Tries the enum name as written first, then in lower case, since resource file names
            // are usually lower case. Returns 0 if neither exists.
            var photoDrawableName = $"mobileoperator_{mobileOperator}";
            var resourceId = GetDrawableIdByDrawableName(context, photoDrawableName);
            if (resourceId <= 0)
            {
                photoDrawableName = $"mobileoperator_{mobileOperator.ToString().ToLowerInvariant()}";
                resourceId = GetDrawableIdByDrawableName(context, photoDrawableName);
            }
            
            return resourceId;
        }
        
        /// <summary>
        /// Returns 0 only for a null context; otherwise it returns the cardbannerc3 id whatever
        /// countryCode3 holds, and a null countryCode3 throws at ToUpper.
        /// </summary>
        public static int GetCountryVideoThumbnailResourceId(Context context, string countryCode3)
        {
            if (context == null)
                return 0;

            var resourceId = Resource.Drawable.cardbannerc3;
            var photoDrawableName = countryCode3.ToUpper();
            
            return resourceId;
        }
        
        /// <summary>
        /// Used by the flag and operator lookups. Any exception becomes 0, so those callers only
        /// need to test for a value at or below 0.
        /// </summary>
        public static int GetDrawableIdByDrawableName(Context context, string drawableName)
        {
            int result;
            
            try
            {
                // GetIdentifier returns 0 when no drawable has that name.
                result = context == null ? 0 : context.Resources.GetIdentifier(drawableName, "drawable", context.PackageName);
            }
            catch (Exception)
            {
                result = 0;
            }
            
            return result;
        }

        /// <summary>
        /// Produces two upper-case hex digits: 0 gives "00" and 100 gives "FF" (255).
        /// </summary>
        public static string GetAlphaHex2ForOpacity(int opacity)
        {
            // Values outside 0..100 count as fully opaque. Example: 50 gives 127.5, which
            // truncates to 127, or "7F".
            if (opacity < 0 || opacity > 100)
                opacity = 100;

            var floatOpacity = ((float)opacity / 100.0f) * 255;
            return ((int)floatOpacity).ToString("X2");
        }

        /// <summary>
        /// ResourcesCompat.GetFont is not wrapped in a try here, so an unknown font id throws to
        /// the caller.
        /// </summary>
        public static MetricAffectingSpan GetTypefaceSpan(Context context, int fontResourceId)
        {
            var typeface = ResourcesCompat.GetFont(context, fontResourceId);

            if (SdkVersionHelpers.RunningAboveApi28())
                return new TypefaceSpan(typeface);

            return new CompatTypefaceSpan(typeface);
        }

        /// <summary>
        /// Sets the typeface in both the draw pass and the measure pass, so text is measured with
        /// the same font it is drawn with and line widths match the rendered glyphs.
        /// </summary>
        private class CompatTypefaceSpan : MetricAffectingSpan
        {
            private readonly Typeface typeface;

            public CompatTypefaceSpan(Typeface typeface)
            {
                this.typeface = typeface;
            }

            public override void UpdateDrawState(TextPaint tp)
            {
                tp.SetTypeface(typeface);
            }

            public override void UpdateMeasureState(TextPaint textPaint)
            {
                textPaint.SetTypeface(typeface);
            }
        }
    }
}
