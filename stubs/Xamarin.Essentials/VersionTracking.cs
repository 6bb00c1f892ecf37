// Stand-in for Xamarin.Essentials VersionTracking: the running program's version, and the versions launched so far kept in the app's data folder.
using System.IO;
using System.Linq;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        private static readonly object _sync = new object();

        /// <summary>
        /// The entry program's version, major.minor.build (a device gives its version name).
        /// </summary>
        public static string CurrentVersion => EntryVersion.ToString(3);

        /// <summary>
        /// The entry program's revision number (a device gives its version code).
        /// </summary>
        public static string CurrentBuild => EntryVersion.Revision < 0 ? "0" : EntryVersion.Revision.ToString();

        private static System.Version EntryVersion => (Assembly.GetEntryAssembly() ?? typeof(VersionTracking).Assembly).GetName().Version ?? new System.Version(1, 0, 0, 0);

        /// <summary>
        /// Records that this version and build were launched.
        /// </summary>
        public static void Track()
        {
            var entry = $"{CurrentVersion} ({CurrentBuild})";
            lock (_sync)
            {
                var path = Path.Combine(FileSystem.AppDataDirectory, "version_tracking.txt");
                if (!File.Exists(path) || !File.ReadAllLines(path).Contains(entry))
                {
                    File.AppendAllLines(path, new[] { entry });
                }
            }
        }
    }
}
