/*
 * One transfer method offered for a country code, with its cash pickup provider and logo, fee
 * amount, title and description.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Api;
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferMethod
    {
        public string TransferMethodType { get; set; }

        public string CashPickupProvider { get; set; }

        public string CashPickupLogo { get; set; }

        public TransactionAmount Fee { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string CountryCode2 { get; set; }
    }
}
