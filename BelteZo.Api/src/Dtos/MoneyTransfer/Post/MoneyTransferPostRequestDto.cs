/*
 * Carries what is needed to submit a transfer: beneficiary id, send and receive amounts,
 * conversion rate, fee, referral code and a rate as text.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer.Post
{
    public class MoneyTransferPostRequestDto
    {
        public string BeneficiaryId { get; set; }

        public TransactionAmountDto SendAmount { get; set; }

        public TransactionAmountDto ReceiveAmount { get; set; }

        public decimal ConversionRate { get; set; }

        public decimal FeeAmount { get; set; }

        public string ReferralCode { get; set; }

        public string Rate { get; set; }
    }
}
