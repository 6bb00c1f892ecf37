/*
 * Holds one side's comparison figures, which MoneyTransferComparisonDetailsAdapter reads.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferComparisonDetailsDto
    {
        public string CountryName { get; set; }
        public string CountryCurrency { get; set; }
        /// <summary>
        /// The four amounts are decimal, a base-10 type that holds currency values without binary
        /// rounding.
        /// </summary>
        public decimal ReceiveAmount { get; set; }
        public decimal Rate { get; set; }
        public decimal TransferFee { get; set; }
        public decimal Total { get; set; }
    }
}
