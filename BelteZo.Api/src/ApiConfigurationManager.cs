using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Api
{
    /// <summary>
    /// API settings: the shared file "api" and the file for the current environment, e.g. api.UAT.
    /// </summary>
    public sealed class ApiConfigurationManager : ConfigurationManagerBase<ApiConfigurationManager>
    {
        private static ApiConfigurationManager _settings;

        private static ApiConfigurationManager _environment;

        private ApiConfigurationManager( string fileName )
            : base(fileName) { }

        public static ApiConfigurationManager Settings => _settings ?? (_settings = new ApiConfigurationManager("api"));

        public static ApiConfigurationManager Environment => _environment ?? (_environment = new ApiConfigurationManager($"api.{Environments.Current}"));
    }
}
