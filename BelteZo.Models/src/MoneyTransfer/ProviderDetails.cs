/*
 * Provider name, logo link and details link for a corridor method.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class ProviderDetails
    {
        public string ProviderLogoUrl { get; set; }

        public string DetailsUrl { get; set; }

        public string ProviderName { get; set; }
    }
}
