/*
 * Loads a font resource as a Typeface through ResourcesCompat, substituting montserrat_regular
 * when the given id is zero or negative.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.Core.Content.Resources;

namespace BelteZo.Droid.Helpers
{
    public static class FontHelpers
    {
        public static Typeface GetFont(this Context context, int fontResourceId)
        {
            if (fontResourceId <= 0)
                fontResourceId = Resource.Font.montserrat_regular;
            
            return ResourcesCompat.GetFont(context, fontResourceId);
        }
    }
}
