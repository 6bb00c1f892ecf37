/*
 * Carries a card's balance amount and status, the fee and subscription flag for balance enquiries,
 * and a hard block type, all as settable properties.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class CardBalanceDetails
    {
        public decimal BalanceAmount { get; set; }
        public string CardStatus { get; set; }
        public decimal BalanceEnquiryFee { get; set; }
        public string BalanceEnquiryFeeIteration { get; set; }
        public bool IsSubscribedToBalanceEnquiry { get; set; }
        public string HardBlockType { get; set; }
    }
}
