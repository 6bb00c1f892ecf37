/*
 * Builds the API model of a mobile recharge from its DTO. The four money fields (fee, recharge,
 * total and receive amounts) each pass through their own new TransactionAmountAdapter. The id,
 * beneficiary name, type, number, operator, remarks, date, status and secret code are copied
 * unchanged.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeDetailsAdapter : AdapterBase<MobileRechargeDto, Models.Api.MobileRecharge>
    {
        public override Models.Api.MobileRecharge Adapt(MobileRechargeDto dto)
        {
            // A null DTO returns default before any TransactionAmountAdapter is created.
            if (dto == null) return default;
            return new Models.Api.MobileRecharge
            {
                FeeAmount = new TransactionAmountAdapter().Adapt(dto.FeeAmount),
                SecretCode = dto.SecretCode,
                Id = dto.Id,
                BeneficiaryFullName = dto.BeneficiaryFullName,
                RechargeAmount = new TransactionAmountAdapter().Adapt(dto.RechargeAmount),
                RechargeType = dto.RechargeType,
                MobileNumber = dto.MobileNumber,
                Operator = dto.Operator,
                Remarks = dto.Remarks,
                Date = dto.Date,
                Status = dto.Status,
                TotalAmount = new TransactionAmountAdapter().Adapt(dto.TotalAmount),
                ReceiveAmount = new TransactionAmountAdapter().Adapt(dto.ReceiveAmount),
            };
        }
    }
}
