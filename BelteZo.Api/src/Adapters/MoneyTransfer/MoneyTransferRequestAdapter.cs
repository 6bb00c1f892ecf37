/*
 * Builds the outgoing transfer post DTO from the model by copying BeneficiaryId, ReferralCode and
 * Rate and converting SendAmount with TransactionAmountAdapter.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Post;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferRequestAdapter : AdapterBase<BelteZo.Models.MoneyTransfer.MoneyTransferPostRequest, MoneyTransferPostRequestDto>
    {
        public override MoneyTransferPostRequestDto Adapt(BelteZo.Models.MoneyTransfer.MoneyTransferPostRequest model)
        {
            if (model == null)
            {
                return null;
            }
            
            MoneyTransferPostRequestDto dto = new MoneyTransferPostRequestDto();

            var transAmountAdapter = new TransactionAmountAdapter();

            // Only these four DTO properties are set here, and any other property of the DTO keeps
            // its default value.
            dto.BeneficiaryId = model.BeneficiaryId;
            dto.SendAmount = transAmountAdapter.Adapt(model.SendAmount); 
            dto.ReferralCode = model.ReferralCode;
            dto.Rate = model.Rate;

            return dto;
        }
    }
}
