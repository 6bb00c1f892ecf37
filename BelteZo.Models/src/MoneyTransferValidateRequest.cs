/*
 * Sends a beneficiary transfer for validation. SendAmount is a TransactionAmount object, while
 * ConvertedAmount, Rate and Fee are sent as strings.
 */
using BelteZo.Models.Api;
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class MoneyTransferValidateRequest
    {
        public string UserId { get; set; }
        public string BeneficiaryId { get; set; }
        public TransactionAmount SendAmount { get; set; }
        public string ConvertedAmount { get; set; }
        public string Rate { get; set; }
        public string Fee { get; set; }
    }
}
