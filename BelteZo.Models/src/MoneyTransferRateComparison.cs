/*
 * Pairs two MoneyTransferComparisonDetails values so one set of figures sits beside the other.
 */
namespace BelteZo.Models
{
    public class MoneyTransferRateComparison
    {
        public MoneyTransferComparisonDetails DraraRixDetails { get; set; }
        public MoneyTransferComparisonDetails ExchangeHouseDetails { get; set; }
    }
}
