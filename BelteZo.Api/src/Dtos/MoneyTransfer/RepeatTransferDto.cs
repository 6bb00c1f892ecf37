/*
 * Holds what is needed to repeat a transfer: the beneficiary object and its id, transfer type,
 * full name, send amount and currency, and the corridor with its country code.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
    public class RepeatTransferDto
    {
        public MoneyTransferBeneficiaryDto MoneyTransferBeneficiary { get; set; }
        public string MoneyTransferBeneficiaryId { get; set; }
        public string TransferType { get; set; }
        public string FullName { get; set; }
        public decimal SendAmount { get; set; }
        public string SendCurrency { get; set; }
        public string CountryCode { get; set; }
        public CorridorDto Country { get; set; }
    }
}
