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
    }
}
