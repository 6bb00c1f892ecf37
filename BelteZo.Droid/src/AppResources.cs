namespace BelteZo.Droid
{
    /// <summary>
    /// The app's theme fonts and text colours by role, as resource ids.
    /// </summary>
    public static class AppResources
    {
        public const int TitleFontRegularResId = Resource.Font.font_regular;
        public const int TitleFontMediumResId = Resource.Font.font_medium;

        public const int TextRaven = Resource.Color.dark_grey;
        public const int TextMango = Resource.Color.orange;
        public const int TextSun = Resource.Color.sun_yellow;
    }
}
