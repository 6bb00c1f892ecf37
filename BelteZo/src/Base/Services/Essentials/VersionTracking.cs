namespace BelteZo.Base.Services.Essentials
{
    /// <summary>
    /// The app's version as the API and the cache record it.
    /// </summary>
    public static class VersionTracking
    {
        /// <summary>
        /// Version and build in one string, e.g. "1.4.2.57".
        /// </summary>
        public static string GetCurrentVersionFull()
        {
            return $"{Xamarin.Essentials.VersionTracking.CurrentVersion}.{Xamarin.Essentials.VersionTracking.CurrentBuild}";
        }
    }
}
