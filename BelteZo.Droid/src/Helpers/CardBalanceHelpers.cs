/*
 * Turns a nullable amount into styled text for the card screens, treating null as zero. Each
 * method splits the amount into integer and decimal parts with GetIntAndDecimals. It formats each
 * part through SpannableHelpers.GetFormattedText with a string resource, colour and text size,
 * then joins the pieces with SpannableHelpers.Concat. The methods differ only in sizes, colours,
 * format resources, indicator and whether a currency is appended, so the parts keep the same order
 * everywhere: integer, decimals, then currency when present.
 */
using Android.Content;
using Java.Lang;
using BelteZo.Core.Helpers;

namespace BelteZo.Droid.Helpers;

public static class CardBalanceHelpers
{
    /// <summary>
    /// Expanded dashboard balance, all in black: the integer part at 32, the decimals and the
    /// currency at 20, so the whole-number figure dominates.
    /// </summary>
    public static ICharSequence GetFormattedDashboardCardBalance(Context context, decimal? amount, byte decimalsCount, string currency)
    {
        // GetValueOrDefault turns a null amount into 0, so a missing balance is shown as zero
        // rather than left blank.
        var intAndDecimals = amount.GetValueOrDefault().GetIntAndDecimals(decimalsCount, true, AmountIndicator.None);
        var intValue = SpannableHelpers.GetFormattedText(context, Resource.String.Int, intAndDecimals.IntValue, Resource.Color.c3Black, 32f);
        var decimalsValue = SpannableHelpers.GetFormattedText(context, Resource.String.Decimals, intAndDecimals.DecimalsValue, Resource.Color.c3Black, 20f);
        // The leading space keeps the currency code apart from the decimals once the pieces are
        // concatenated.
        var currencyValue = SpannableHelpers.GetFormattedText(context, Resource.String.FlightCurrencyFormat, " " + currency, Resource.Color.c3Black, 20f);
        return SpannableHelpers.Concat(intValue, decimalsValue, currencyValue);
    }
    /// <summary>
    /// Used for card balance, which has been collapsed.
    /// </summary>
    public static ICharSequence GetFormattedDashboardCollapsedCardBalance(Context context, decimal? amount, byte decimalsCount, string currency)
    {
        var intAndDecimals = amount.GetValueOrDefault().GetIntAndDecimals(decimalsCount, true, AmountIndicator.None);
        // Same layout as the expanded balance, scaled down to 24 for the integer part and 16 for
        // the decimals and the currency.
        var intValue = SpannableHelpers.GetFormattedText(context, Resource.String.Int, intAndDecimals.IntValue, Resource.Color.c3Black, 24f);
        var decimalsValue = SpannableHelpers.GetFormattedText(context, Resource.String.Decimals, intAndDecimals.DecimalsValue, Resource.Color.c3Black, 16f);
        var currencyValue = SpannableHelpers.GetFormattedText(context, Resource.String.FlightCurrencyFormat, " " + currency, Resource.Color.c3Black, 16f);
        return SpannableHelpers.Concat(intValue, decimalsValue, currencyValue);
    }

    /// <summary>
    /// Balance for the money transfer screens, drawn in the indigo tint colour. It defaults to two
    /// decimals and the "AED" currency when the caller passes neither.
    /// </summary>
    public static ICharSequence GetFormattedMoneyTransferCardBalance(Context context, decimal? amount, byte decimalsCount = 2, string currency = "AED")
    {
        var intAndDecimals = amount.GetValueOrDefault().GetIntAndDecimals(decimalsCount, true, AmountIndicator.None);
        var intValue = SpannableHelpers.GetFormattedText(context, Resource.String.Int, intAndDecimals.IntValue, Resource.Color.c3IndigoTint, 14f);
        // All three pieces here use the Int format resource, and only the decimals are drawn
        // smaller, at 12 against 14.
        var decimalsValue = SpannableHelpers.GetFormattedText(context, Resource.String.Int, intAndDecimals.DecimalsValue, Resource.Color.c3IndigoTint, 12f);
        var currencyValue = SpannableHelpers.GetFormattedText(context, Resource.String.Int, " " + currency, Resource.Color.c3IndigoTint, 14f);
        return SpannableHelpers.Concat(intValue, decimalsValue, currencyValue);
    }

    /// <summary>
    /// Positive amounts are drawn in the success colour and everything else, zero included, in
    /// black. Uses the Negative indicator instead of None, and no currency is appended.
    /// </summary>
    public static ICharSequence GetFormattedCardTransactionAmount(Context context, decimal? amount, byte decimalsCount)
    {
        // Null is replaced first so that the comparison on the next line and the formatting both
        // work on a real zero.
        amount = amount ?? 0;
        // Only a strictly positive value counts. For example, 12.50 is drawn in the success
        // colour, while 0 or -3.20 is drawn in black.
        var isAmountSpentOrAuthorized = amount > 0;
        var color = isAmountSpentOrAuthorized ? Resource.Color.c3SuccessColor : Resource.Color.c3Black;
        var intAndDecimals = amount.GetValueOrDefault().GetIntAndDecimals(decimalsCount, true, AmountIndicator.Negative);
        var intValue = SpannableHelpers.GetFormattedText(context, Resource.String.Int, intAndDecimals.IntValue, color, 18f);
        var decimalsValue = SpannableHelpers.GetFormattedText(context, Resource.String.Decimals, intAndDecimals.DecimalsValue, color, 14f);
        return SpannableHelpers.Concat(intValue, decimalsValue);
    }
}
