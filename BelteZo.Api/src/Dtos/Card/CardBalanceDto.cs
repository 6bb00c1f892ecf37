/*
 * Pairs a decimal balance amount with the currency it is expressed in.
 */
namespace BelteZo.Api.Dtos.Card
{
    public class CardBalanceDto
    {
        public decimal BalanceAmount { get; set; }

        public string Currency { get; set; }
    }
}
