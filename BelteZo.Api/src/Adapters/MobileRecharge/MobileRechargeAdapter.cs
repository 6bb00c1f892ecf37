/*
 * Converts a mobile recharge DTO into the MobileRecharge model. Identity, beneficiary name, date,
 * recharge type and status are copied as they are, and both money values are converted through
 * TransactionAmountAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeAdapter : AdapterBase<MobileRechargeDto, BelteZo.Models.Api.MobileRecharge>
    {
        public override BelteZo.Models.Api.MobileRecharge Adapt(MobileRechargeDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // RechargeAmount and TotalAmount each get their own TransactionAmountAdapter, and a
            // null amount DTO comes back as a null TransactionAmount.
            return new BelteZo.Models.Api.MobileRecharge
            {
                BeneficiaryFullName = dto.BeneficiaryFullName,
                Date = dto.Date,
                Id = dto.Id,
                RechargeType = dto.RechargeType,
                RechargeAmount = new TransactionAmountAdapter().Adapt(dto.RechargeAmount),
                Status = dto.Status,
                TotalAmount = new TransactionAmountAdapter().Adapt(dto.TotalAmount)
            };
        }
    }
}
