/*
 * Holds the user id, environment and full app version that CacheService saves and compares.
 */
namespace BelteZo.Repository.CacheManagement
{
    public class CacheSettings
    {
        #region Public Properties

        public string Id { get; set; }

        public string Environment { get; set; }

        public string Version { get; set; }

        #endregion
    }
}
