/*
 * Builds a recharge transaction-details model from its DTO. Three nested parts go to their own
 * adapters: the discount, the selected product and the auto-renewal details. The fee, receive,
 * total and send amounts are copied directly and go through no amount adapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeTransactionDetailsAdapter : AdapterBase<MobileRechargeTransactionDetailsDto, MobileRechargeTransactionDetails>
    {
        public override MobileRechargeTransactionDetails Adapt(MobileRechargeTransactionDetailsDto dto)
        {
            // A null DTO returns default before any of the three nested adapters is created.
            if (dto == null) return default;
            return new MobileRechargeTransactionDetails
            {
                DiscountedAmount = new MobileRechargeDiscountAdapter().Adapt(dto.DiscountedAmount),
                FeeAmount = dto.FeeAmount,
                ReceiveAmount = dto.ReceiveAmount,
                TotalAmount = dto.TotalAmount,
                SendAmount = dto.SendAmount,
                SelectedProduct = new MobileRechargeProductAdapter().Adapt(dto.SelectedProduct),
                AutoRenewalDetails = new MobileRechargeAutoRenewalDetailsAdapter().Adapt(dto.AutoRenewalDetails),
            };
        }
    }
}
