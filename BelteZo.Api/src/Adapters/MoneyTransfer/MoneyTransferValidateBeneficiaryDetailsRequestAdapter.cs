/*
 * Turns an app-side beneficiary post request into its server DTO, one way only, sending the
 * submitted fields through their own adapter and copying the method, reason and user identifiers
 * unchanged.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    /// <summary>
    /// Builds the beneficiary validation request from the submitted form fields, transfer method
    /// and reason.
    /// </summary>
    public class MoneyTransferValidateBeneficiaryDetailsRequestAdapter : AdapterBase<Models.MoneyTransfer.PostBeneficiaryRequest, PostBeneficiaryRequestDto>
    {
        public override PostBeneficiaryRequestDto Adapt(Models.MoneyTransfer.PostBeneficiaryRequest model)
        {
            // Null input yields null, not an empty request.
            if (model == null)
            {
                return null;
            }
            PostBeneficiaryRequestDto dto = new PostBeneficiaryRequestDto();

            // How null or empty submitted fields come out depends on that nested adapter.
            dto.SubmittedFields = new ValidateBeneficiarySubmittedFieldsAdapter().Adapt(model.SubmittedFields);
            dto.MoneyTransferMethodId = model.MoneyTransferMethodId;
            dto.MoneyTransferReasonId = model.MoneyTransferReasonId;
            dto.UserId = model.UserId;

            return dto;
        }
    }
}
