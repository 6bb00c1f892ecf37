/*
 * Amount is a string here, unlike the decimal Amount in MoneyTransferGetFxRatesRequest, so a
 * number must be turned into text before it is set.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferGetFxRatesLiveRequest
    {
        public string CountryCode { get; set; }
        public string TargetCurrency { get; set; }
        public string Amount { get; set; }
        public string TransferMethod { get; set; }
    }
}
