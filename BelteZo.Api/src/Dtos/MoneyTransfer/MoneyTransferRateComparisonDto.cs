/*
 * Pairs the two comparison details that MoneyTransferRateComparisonAdapter adapts into one model.
 */
using BelteZo.Api.Base;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferRateComparisonDto 
    {
        /// <summary>
        /// Either side may be null, and the adapter then leaves that side null.
        /// </summary>
        public MoneyTransferComparisonDetailsDto DraraRixDetails { get; set; }
        public MoneyTransferComparisonDetailsDto ExchangeHouseDetails { get; set; }
    }
}
