using System;

namespace BelteZo.Core.Helpers
{
	public static class PhoneNumberHelpers
    {
        /// <summary>
        /// An empty number yields an empty string. A number starting with + or 00 is returned with
        /// + as 00. Otherwise the code goes in front: an empty code yields an empty string, a code
        /// starting with + keeps it, and any other code gets a 00 prefix.
        /// </summary>
        public static string FormatInternationalPhoneNumberForApiCall(string isdCode, string phoneNumber)
        {
            var dest = CleanPhoneNumber(phoneNumber);

            if (string.IsNullOrWhiteSpace(dest))
                return string.Empty;

            // A number that already carries a country prefix ignores isdCode; "+" is rewritten to
            // "00".
            if (dest.StartsWith("+") || dest.StartsWith("00"))
                return dest.Replace("+", "00");

            var isd = CleanPhoneNumber(isdCode);

            if (string.IsNullOrWhiteSpace(isd))
                return string.Empty;

            // A code already prefixed with 00 or + is used as is; no "+" replacement is done on
            // this path.
            if (isd.StartsWith("00") || isd.StartsWith("+"))
            {
                return $"{isd}{dest}";
            }

            return $"00{isd}{dest}";
        }

		public static string FormatUaePhoneNumberForApiCall(string phoneNumber)
		{
			var res = FormatUaePhoneNumberShort(phoneNumber);

			if (string.IsNullOrWhiteSpace(res))
				return string.Empty;

			// Example: "050 123 4567" shortens to "01234567", giving "00971501234567"... short
			// form is the last 8 digits.
			return $"009715{res}";
		}

		public static string FormatUaePhoneNumberForDisplay(string phoneNumber)
		{
			var res = FormatUaePhoneNumberShort(phoneNumber);

			if (string.IsNullOrWhiteSpace(res))
				return string.Empty;

			return $"+9715{res}";
		}

		public static string FormatUaePhoneNumberForEvvaDor(string phoneNumber)
		{
			var res = FormatUaePhoneNumberShort(phoneNumber);

			if (string.IsNullOrWhiteSpace(res))
				return string.Empty;

			return $"+9715{res}";
		}

		/// <summary>
		/// Keeps only the last 8 characters; fewer than 8, or null, gives empty.
		/// </summary>
		public static string FormatUaePhoneNumberShort(string phoneNumber)
        {
            phoneNumber = CleanPhoneNumber(phoneNumber);

            int count = phoneNumber?.Length ?? 0;

            if (count > 8)
            {
                phoneNumber = phoneNumber[(count - 8) ..];
            }
            else if (count < 8)
            {
                phoneNumber = string.Empty;
            }

            return phoneNumber;
        }

        public static string CleanPhoneNumber(string phoneNumber)
        {
            // "#" is percent-encoded rather than removed so it survives inside a URL.
            return phoneNumber?.Replace("(", "")?.Replace(")", "")?.Replace("-", "")?.Replace(" ", "")?.Replace("#", "%23");
        }
    }
}
