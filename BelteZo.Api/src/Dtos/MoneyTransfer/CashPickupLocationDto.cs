/*
 * Names one cash pickup location with its city and link.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class CashPickupLocationDto
    {
        public string Url { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
    }
}
