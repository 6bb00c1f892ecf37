/*
 * Data for repeating an earlier transfer: the beneficiary object and its id, transfer type, name,
 * amount and currency, and the country both as a code and as a Corridor.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class RepeatTransfer
    {
        public MoneyTransferBeneficiary MoneyTransferBeneficiary { get; set; }

        public string MoneyTransferBeneficiaryId { get; set; }

        public string TransferType { get; set; }

        public string FullName { get; set; }

        public decimal SendAmount { get; set; }

        public string SendCurrency { get; set; }

        public string CountryCode { get; set; }

        public Corridor Country { get; set; }
    }
}
