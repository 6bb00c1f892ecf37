/*
 * Converts between bytes and URL-safe Base64, which uses '-' and '_' in place of '+' and '/' and
 * drops the '=' padding; decoding swaps the characters back and restores the padding.
 */
using System;

namespace BelteZo.Base.Services.Helpers
{
    public static class AuthHelpers
    {
        public static byte[] DecodeBase64Url( string input )
        {
            var output = input;

            output = output.Replace('-', '+');
            output = output.Replace('_', '/');

            // Length 6 gets "==" and length 7 gets "="; a remainder of 1 is not valid Base64 and
            // throws.
            switch (output.Length % 4)
            {
                case 0:
                    break;
                case 2:
                    output += "==";
                    break;
                case 3:
                    output += "=";
                    break;
                default:
                    throw new ArgumentNullException(paramName: nameof(input));
            }

            return Convert.FromBase64String(output);
        }

        public static string ToBase64( this byte[] byteArray )
        {
            return Convert.ToBase64String(byteArray).Split('=')[0].Replace('+', '-').Replace('/', '_');
        }
    }
}
