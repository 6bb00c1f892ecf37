/*
 * Describes one cash pickup location by name, city and link.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class CashPickupLocation
    {
        public string Url { get; set; }
        public string Name { get; set; }
        public string City { get; set; }
    }
}
