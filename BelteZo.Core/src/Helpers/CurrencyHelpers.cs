using System.Globalization;
using BelteZo.Models.Api;

namespace BelteZo.Core.Helpers
{
    public static class CurrencyHelpers
    {
        /// <summary>
        /// The amount with the given number of decimals followed by its own currency, e.g.
        /// "105.25 AED"; null when there is no amount.
        /// </summary>
        public static string GetFormattedAmountWithDecimalsAndCurrency(this TransactionAmount transactionAmount, int decimals = 2)
        {
            if (transactionAmount == null)
            {
                return null;
            }

            return GetFormattedAmountWithDecimalsAndCurrency(transactionAmount.Amount, decimals, transactionAmount.Currency);
        }

        /// <summary>
        /// The amount with the given number of decimals and thousands separators followed by the
        /// currency code, e.g. 1234.5 gives "1,234.50 AED".
        /// </summary>
        public static string GetFormattedAmountWithDecimalsAndCurrency(decimal amount, int decimals = 2, string currencyCode = "AED")
        {
            return $"{GetFormattedAmountWithDecimals(amount, decimals)} {currencyCode}";
        }

        /// <summary>
        /// The amount with the given number of decimals and thousands separators, e.g. a rate of
        /// 22.5 with 4 decimals gives "22.5000".
        /// </summary>
        public static string GetFormattedAmountWithDecimals(this decimal amount, int decimals = 2)
        {
            return amount.ToString("N" + decimals, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The amount text being typed, cut to at most the given number of decimals, e.g. "12.345"
        /// gives "12.34" and "12." with no decimals gives "12"; an amount with fewer decimals is
        /// left as typed so the user can go on typing.
        /// </summary>
        public static string GetFormattedAmountWithDecimals(this string amountText, int decimals = 2)
        {
            var separatorIndex = amountText?.IndexOf('.') ?? -1;
            if (separatorIndex < 0)
            {
                return amountText;
            }

            var length = decimals > 0 ? separatorIndex + 1 + decimals : separatorIndex;
            return amountText.Length > length ? amountText.Substring(0, length) : amountText;
        }

        /// <summary>
        /// The amount rounded to the given number of decimals and split in two for separate styling:
        /// the integer part with thousands separators and the decimals, e.g. 1234.5 gives "1,234" and
        /// ".50" (or "50" without the decimal separator). The integer part carries "+" or "-" only
        /// where the indicator says the amount's sign is shown.
        /// </summary>
        public static (string IntValue, string DecimalsValue) GetIntAndDecimals(this decimal amount, byte decimals = 2, bool withDecimalSeparator = true, AmountIndicator amountIndicator = AmountIndicator.None)
        {
            var parts = GetFormattedAmountWithDecimals(Math.Abs(amount), decimals).Split('.');
            var showSign = amountIndicator == AmountIndicator.Always ||
                           (amountIndicator == AmountIndicator.Positive && amount > 0) ||
                           (amountIndicator == AmountIndicator.Negative && amount < 0);
            var intValue = showSign && amount != 0 ? (amount > 0 ? "+" : "-") + parts[0] : parts[0];
            var decimalsValue = parts.Length > 1 ? (withDecimalSeparator ? "." : string.Empty) + parts[1] : string.Empty;
            return (intValue, decimalsValue);
        }
    }
}
