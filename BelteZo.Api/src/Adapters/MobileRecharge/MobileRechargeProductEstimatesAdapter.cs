/*
 * Converts a product-estimates DTO into its model by running the customer fee, receive amount and
 * total send amount through TransactionAmountAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge.Products;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeProductEstimatesAdapter : AdapterBase<MobileRechargeProductEstimatesDto, MobileRechargeProductEstimates>
    {
        public override MobileRechargeProductEstimates Adapt(MobileRechargeProductEstimatesDto dto)
        {
            if (dto == null) return default;
            // The adapter is created only after the null check, and this one instance is reused
            // for all three amounts.
            var transactionAmountAdapter = new TransactionAmountAdapter();

            return new MobileRechargeProductEstimates
            {
                CustomerFee = transactionAmountAdapter.Adapt(dto.CustomerFee),
                ReceiveAmount = transactionAmountAdapter.Adapt(dto.ReceiveAmount),
                TotalSendAmount = transactionAmountAdapter.Adapt(dto.TotalSendAmount),
            };
        }
    }
}
