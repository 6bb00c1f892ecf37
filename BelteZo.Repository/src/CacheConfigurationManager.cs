/*
 * Exposes the settings loaded from the configuration file named "cache" through one static
 * instance, created on the first read of Settings. CacheService reads its "Database" entry to
 * build the SQLite file path.
 */
using BelteZo.Base.Services;

namespace BelteZo.Repository
{
    public sealed class CacheConfigurationManager : ConfigurationManagerBase<CacheConfigurationManager>
    {
        #region Fields

        private static CacheConfigurationManager _settings;

        #endregion Fields

        #region Properties

        public static CacheConfigurationManager Settings => _settings ?? (_settings = new CacheConfigurationManager(fileName: "cache"));

        #endregion Properties

        #region Constructors

        private CacheConfigurationManager(string fileName)
            : base(fileName)
        {
        }

        #endregion Constructors
    }
}
