using System.Globalization;

namespace BelteZo.Core.Helpers
{
    public static class DateHelpers
    {
        /// <summary>
        /// The full month name for a month number of 1 to 12 in the current culture, e.g. 3 gives
        /// "March".
        /// </summary>
        public static string GetMonthNameFromIndex(int monthIndex)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(monthIndex);
        }
    }
}
