namespace BelteZo.Base.Services
{
    /// <summary>
    /// Two lazily created instances: shared settings and the file for the current environment.
    /// </summary>
    public sealed class EdcConfigurationManager : ConfigurationManagerBase<EdcConfigurationManager>
    {
        private static EdcConfigurationManager _settings;

        private static EdcConfigurationManager _environment;

        private EdcConfigurationManager( string fileName )
            : base(fileName) { }

        public static EdcConfigurationManager Settings => _settings ?? (_settings = new EdcConfigurationManager("veltalix_connect"));

        /// <summary>
        /// The file name is veltalix_connect.&lt;environment&gt;, e.g. veltalix_connect.UAT; the
        /// environment is read once here when the instance is first created.
        /// </summary>
        public static EdcConfigurationManager Environment => _environment ?? (_environment = new EdcConfigurationManager($"veltalix_connect.{Helpers.Environments.Current}"));
    }
}
