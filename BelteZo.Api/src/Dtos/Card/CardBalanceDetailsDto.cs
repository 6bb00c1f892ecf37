/*
 * Groups a card's balance, its status and hard block type as text, and the attached subscription
 * into one response object.
 */
using BelteZo.Models.Attributes;
using BelteZo.Api.Dtos.Subscriptions;

namespace BelteZo.Api.Dtos.Card
{
    [Preserve(AllMembers = true)]
    public class CardBalanceDetailsDto
    {
        public decimal BalanceAmount { get; set; }

        public string CardStatus { get; set; }

        public string HardBlockType { get; set; }

        public SubscriptionDto Subscription { get; set; }
    }
}
