namespace BelteZo.Droid.Helpers
{
    /// <summary>
    /// Font resource ids by weight, for the helpers that take a font resource id.
    /// </summary>
    public static class FontTypes
    {
        public const int Bold = Resource.Font.bold;
        public const int Regular = Resource.Font.regular;
    }
}
