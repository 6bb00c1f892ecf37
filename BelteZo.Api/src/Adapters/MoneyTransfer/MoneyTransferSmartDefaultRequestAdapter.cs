/*
 * Builds the smart default request DTO from the model by copying BeneficiaryId, the transaction
 * history flag, the loyalty flag and UserBalance.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.SmartDefaults;
using BelteZo.Base.Services.Helpers;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferSmartDefaultRequestAdapter : AdapterBase<BelteZo.Models.MoneyTransfer.MoneyTransferSmartDefaultRequest, MoneyTransferSmartDefaultRequestDto>
    {
        public override MoneyTransferSmartDefaultRequestDto Adapt(BelteZo.Models.MoneyTransfer.MoneyTransferSmartDefaultRequest model)
        {
            // A null model yields null instead of a request with default flags.
            if (model == null)
            {
                return null;
            }

            MoneyTransferSmartDefaultRequestDto dto = new MoneyTransferSmartDefaultRequestDto();

            dto.BeneficiaryId = model.BeneficiaryId;
            dto.HasMoneyTransferTransactions = model.HasMoneyTransferTransactions;
            dto.IsLoyalty = model.IsLoyalty;
            // UserBalance is passed straight through, with no rounding or check here.
            dto.UserBalance = model.UserBalance;

            return dto;
        }
    }
}
