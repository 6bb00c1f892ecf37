using BelteZo.Models;
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace BelteZo.Core.Modules.Base.Validators
{
    public class EmailFormatValidator : IValidator
    {
        public bool CheckRule(object parameter)
        {
            // Anything that is not a string, including null, is invalid.
            return parameter is string email && IsValidEmail(email);
        }

        private static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
            {
                return false;
            }

            try
            {
                // This validation implementation is based on Microsoft recommended implementation to avoid security issues
                // as described in https://docs.microsoft.com/en-us/dotnet/standard/base-types/best-practices-strings
                // Basically, the idea is to not parse the string manually, instead, it relies on Regex to parse the string
                // and guarantees stability and good performance. 

                // Normalize the domain
                email = Regex.Replace(email, @"(@)(.+)$", MapDomain,
                                      RegexOptions.None, TimeSpan.FromMilliseconds(200));

                // return true if email is in valid e-mail format.
                return Regex.IsMatch(email, "^[^@\\s]+@[^@\\s]+\\.[^@\\s]+$", RegexOptions.IgnoreCase,
                                      TimeSpan.FromMilliseconds(250));
            }
            catch
            {
                // Regex timeouts and domain-mapping errors are both treated as an invalid address.
                return false;
            }
        }

        // Examines the domain part of the email and normalizes it.
        private static string MapDomain(Match match)
        {
            // Use IdnMapping class to convert Unicode domain names.
            var idn = new IdnMapping();

            // Pull out and process domain name (throws ArgumentException on invalid).
            string domainName = idn.GetAscii(match.Groups[2].Value);

            // Group 1 is the "@" itself, so the address keeps its separator.
            return match.Groups[1].Value + domainName;
        }

    }
}
