/*
 * Carries the first-transfer and loyalty flags with the loyalty count.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferLoyaltyDetailsDto
    {
        public bool IsFirstTransfer { get; set; }
        public bool IsLoyalty { get; set; }
        public int LoyaltyCount { get; set; }
    }
}
