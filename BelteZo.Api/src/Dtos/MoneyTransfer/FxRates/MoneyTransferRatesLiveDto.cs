/*
 * Holds a live conversion result with every value, amounts, rate and fee included, as text rather
 * than numbers, so callers must parse them.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer.FxRates
{
    public class MoneyTransferRatesLiveDto
    {
        public string BaseCurrency { get; set; }
        public string TargetCurrency { get; set; }
        public string FromAmount { get; set; }
        public string ConvertedAmount { get; set; }
        public string Rate { get; set; }
        public string Fee { get; set; }
    }
}
