/*
 * Limits and charges for direct transfers: a monthly ceiling, per-transfer minimum and maximum, a
 * beneficiary cap, a fee and VAT.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class DirectTransferSettings
    {
        /// <summary>
        /// A monthly total, kept apart from the per-transfer bounds that follow.
        /// </summary>
        public decimal MaxAmountToSendPerMonth { get; set; }
        public decimal MaxAmoutToSend { get; set; }
        public decimal MinAmoutToSend { get; set; }
        public double MaxBeneficiariesCount { get; set; }
        public decimal Fee { get; set; }
        public decimal VAT { get; set; }
    }
}
