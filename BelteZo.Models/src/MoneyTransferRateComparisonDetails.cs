/*
 * Has the same two MoneyTransferComparisonDetails properties as MoneyTransferRateComparison, with
 * no shared base type between them.
 */
namespace BelteZo.Models
{
    public class MoneyTransferRateComparisonDetails
    {
        public MoneyTransferComparisonDetails DraraRixDetails { get; set; }
        public MoneyTransferComparisonDetails ExchangeHouseDetails { get; set; }
    }
}
