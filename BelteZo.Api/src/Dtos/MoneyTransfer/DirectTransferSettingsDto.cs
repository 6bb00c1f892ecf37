/*
 * Holds the limits and charges for direct transfers: a monthly cap, per-transfer minimum and
 * maximum, a beneficiary cap, fee and VAT.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class DirectTransferSettingsDto
    {
        public decimal MaxAmountToSendPerMonth { get; set; }

        public decimal MaxAmoutToSend { get; set; }

        public decimal MinAmoutToSend { get; set; }

        public double MaxBeneficiariesCount { get; set; }

        public decimal Fee { get; set; }

        public decimal VAT { get; set; }
    }
}
