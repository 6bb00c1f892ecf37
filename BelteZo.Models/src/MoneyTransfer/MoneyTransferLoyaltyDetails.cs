/*
 * Loyalty state for money transfers: first-transfer and loyalty flags plus a loyalty count, the
 * same three fields MoneyTransferRates carries.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferLoyaltyDetails
    {
        public bool IsFirstTransfer { get; set; }

        public bool IsLoyalty { get; set; }

        public int LoyaltyCount { get; set; }
    }
}
