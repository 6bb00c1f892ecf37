using System;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Core
{
    /// <summary>
    /// One lazily created instance for the shared "drararix" file and one for the current
    /// environment's file.
    /// </summary>
    public sealed class DraraRixConfigurationManager : ConfigurationManagerBase<DraraRixConfigurationManager>
    {
        static DraraRixConfigurationManager _settings;
        static DraraRixConfigurationManager _environment;

        /// <summary>
        /// The lazy creation here has no lock, so a race between threads can create the instance
        /// twice.
        /// </summary>
        public static DraraRixConfigurationManager Settings => _settings ?? (_settings = new DraraRixConfigurationManager("drararix"));
        /// <summary>
        /// The environment is read once; later changes to Environments.Current are ignored.
        /// </summary>
        public static DraraRixConfigurationManager Environment => _environment ?? (_environment = new DraraRixConfigurationManager($"drararix.{Environments.Current}"));

        DraraRixConfigurationManager(string fileName) : base(fileName)
        {
        }
    }
}
