using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BelteZo.Base.Services.Helpers
{
    /// <summary>
    /// General string helpers. The app's display helpers (phone number, validity, country names,
    /// transfer status) are BelteZo.Core.Helpers.StringsHelpers.
    /// </summary>
    public static class StringsHelpers
    {
        /// <summary>
        /// Case-insensitive (ordinal) equality; two nulls are equal.
        /// </summary>
        public static bool EqualsCI( this string source, string value )
        {
            return string.Equals(source, value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Case-insensitive (ordinal) search; a null value contains nothing.
        /// </summary>
        public static bool ContainsCI( this string source, string value )
        {
            return source != null && value != null && source.Contains(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Keeps only the characters an HTTP header value may hold (printable ASCII), so a device
        /// name such as "Ali’s phone" can be sent as a header.
        /// </summary>
        public static string GetValidHttpHeaderValue( string value )
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var builder = new StringBuilder(value.Length);

            foreach (var character in value.Where(c => c >= ' ' && c <= '~'))
            {
                builder.Append(character);
            }

            return builder.ToString( ).Trim( );
        }

        /// <summary>
        /// True when the value is made of digits only; blank is not numeric.
        /// </summary>
        public static bool IsNumeric( this string value )
        {
            return !string.IsNullOrEmpty(value) && value.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// True when the value is made of letters, with spaces between words ("Ram Bahadur");
        /// blank is not alphabetic.
        /// </summary>
        public static bool IsAlpha( this string value )
        {
            return !string.IsNullOrEmpty(value) && value.All(c => char.IsLetter(c) || c == ' ');
        }

        /// <summary>
        /// True when the value is made of letters and digits, with spaces between groups
        /// ("PK36 SCBL 0000"); blank is not alphanumeric.
        /// </summary>
        public static bool IsAlphaNumeric( this string value )
        {
            return !string.IsNullOrEmpty(value) && value.All(c => char.IsLetterOrDigit(c) || c == ' ');
        }

        /// <summary>
        /// Case-insensitive (ordinal) prefix test; a null source or prefix gives false.
        /// </summary>
        public static bool StartsWithCI( this string source, string value )
        {
            return source != null && value != null && source.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Collapses runs of line breaks (and blank lines) into one line break and trims the ends.
        /// </summary>
        public static string RemoveExtraNewLines( string value )
        {
            return value == null ? null : Regex.Replace(value, @"(\r?\n[ \t]*)+\r?\n", "\n").Trim( );
        }

        /// <summary>
        /// "REVERSED" and "reversed" both give "Reversed" (current culture).
        /// </summary>
        public static string ToTitleCase( this string value )
        {
            return value == null ? null : CultureInfo.CurrentCulture.TextInfo.ToTitleCase(value.ToLower( ));
        }
    }
}
