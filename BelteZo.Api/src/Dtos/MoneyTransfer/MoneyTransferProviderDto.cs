/*
 * Names a transfer provider with its logo and details links.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferProviderDto
    {
        public string Name { get; set; }

        public string LogoUrl { get; set; }

        public string DetailsUrl { get; set; }
    }
}
