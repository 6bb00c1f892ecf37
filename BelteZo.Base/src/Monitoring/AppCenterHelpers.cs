using System.Collections.Generic;
using System.Linq;

namespace BelteZo.Base.Monitoring
{
    public static class AppCenterHelpers
    {
        /// <summary>
        /// App Center keeps at most 20 properties per report, with keys and values of at most 125
        /// characters: the first 20 entries are kept, cut to that length. Null gives null.
        /// </summary>
        public static IDictionary<string, string> ToAppCenterFormat( this IDictionary<string, string> properties )
        {
            return properties?.Where(property => property.Key != null)
                              .Take(20)
                              .ToDictionary(property => Cut(property.Key), property => Cut(property.Value ?? string.Empty));
        }

        private static string Cut( string value )
        {
            return value.Length > 125 ? value.Substring(0, 125) : value;
        }
    }
}
