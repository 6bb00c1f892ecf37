// Stand-in for Xamarin.Essentials FileSystem: the app's data folder on this machine.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>
        /// The folder named by the BELTEZO_DATA_DIR environment variable when set (tests use it to
        /// keep their files apart), else "BelteZo" under the user's local application data.
        /// Created when missing, as the app's folder always exists on a device.
        /// </summary>
        public static string AppDataDirectory
        {
            get
            {
                var directory = Environment.GetEnvironmentVariable("BELTEZO_DATA_DIR");
                if (string.IsNullOrWhiteSpace(directory))
                {
                    directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "BelteZo");
                }

                Directory.CreateDirectory(directory);
                return directory;
            }
        }
    }
}
