using System;
using System.Text;

namespace BelteZo.Api
{
    public static class UrlHelpers
    {
        /// <summary>
        /// Appends "name=value" pairs to the query of url, after "?" or "&amp;" as the url needs.
        /// Values are added as given: callers escape them first (see Escape).
        /// </summary>
        public static string AddQueryParameters(this string url, params (string Name, string Value)[] parameters)
        {
            var builder = new StringBuilder(url);
            var separator = url.Contains('?') ? '&' : '?';

            foreach (var (name, value) in parameters)
            {
                builder.Append(separator).Append(name).Append('=').Append(value);
                separator = '&';
            }

            return builder.ToString();
        }

        /// <summary>
        /// Escapes a value for use as one path segment or query value; with isUrl, escapes a whole
        /// absolute URL (spaces, non-ASCII) and keeps its structure. Null stays null.
        /// </summary>
        public static string Escape(this string value, bool isUrl = false)
        {
            if (value == null)
            {
                return null;
            }

            if (isUrl)
            {
                return Uri.TryCreate(value, UriKind.Absolute, out var uri) ? uri.AbsoluteUri : value;
            }

            return Uri.EscapeDataString(value);
        }
    }
}
