/*
 * Checks a decimal amount against limits for a given user, transfer type and country code.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferCheckLimitRequest
    {
        public string UserId { get; set; }
        public string TransferType { get; set; }
        public string CountryCode2 { get; set; }
        public decimal Amount { get; set; }
    }
}
