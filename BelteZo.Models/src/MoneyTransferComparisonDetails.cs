/*
 * Holds a country's name and currency strings with four decimal figures set by callers; Total is
 * stored as given, not derived here.
 */
namespace BelteZo.Models
{
    public class MoneyTransferComparisonDetails
    {
        public string CountryName { get; set; }
        public string CountryCurrency { get; set; }
        public decimal ReceiveAmount { get; set; }
        public decimal Rate { get; set; }
        public decimal TransferFee { get; set; }
        public decimal Total { get; set; }
    }
}
