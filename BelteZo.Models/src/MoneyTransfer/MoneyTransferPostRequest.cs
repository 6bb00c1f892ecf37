/*
 * Request to send money to a saved beneficiary: the send amount, a referral code and the rate,
 * held as a string.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Api;
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferPostRequest
    {
        public string BeneficiaryId { get; set; }

        public TransactionAmount SendAmount { get; set; }

        public string ReferralCode { get; set; }

        public string Rate { get; set; }
    }
}
