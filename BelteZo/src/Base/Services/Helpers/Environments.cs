/*
 * Works out the deployment environment name from the assembly's AssemblyConfiguration attribute
 * and caches it in a static field after the first call. The two debug configurations map onto PROD
 * and UAT, and a missing or blank value falls back to PROD.
 */
using System.Reflection;

namespace BelteZo.Base.Services.Helpers
{
    public static class Environments
    {
        public const string DebugProd = "DebugProd";

        public const string DebugUat = "DebugUat";

        public const string PROD = "PROD";

        public const string UAT = "UAT";

        public const string STAGE = "STAGE";

        private static string _current;

        public static string Current => GetCurrent();

        private static string GetCurrent()
        {
            if (string.IsNullOrWhiteSpace(_current))
            {
                _current = typeof(Environments).Assembly.GetCustomAttribute<AssemblyConfigurationAttribute>()?.Configuration;

                if (StringsHelpers.EqualsCI(_current, DebugProd))
                {
                    _current = PROD;
                }
                else if (StringsHelpers.EqualsCI(_current, DebugUat))
                {
                    _current = UAT;
                }

                if (string.IsNullOrWhiteSpace(_current))
                {
                    _current = PROD;
                }
            }

            // Only the returned string is upper-cased, so a configuration "Release" yields
            // "RELEASE" while _current keeps the original case.
            return _current.ToUpperInvariant();
        }
    }
}
