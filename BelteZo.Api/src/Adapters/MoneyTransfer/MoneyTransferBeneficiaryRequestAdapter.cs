/*
 * Builds the beneficiary request DTO from the model. Bank details and personal details are
 * converted with their adapters, and ReasonId, TransferMethod and UserId are copied.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBeneficiaryRequestAdapter : AdapterBase<BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiaryRequest, MoneyTransferBeneficiaryRequestDto>
    {
        public override MoneyTransferBeneficiaryRequestDto Adapt(BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiaryRequest model)
        {
            if (model == null)
            {
                return null;
            }
            MoneyTransferBeneficiaryRequestDto dto = new MoneyTransferBeneficiaryRequestDto();

            dto.BankDetails = new MoneyTransferBeneficiaryRequestBankDetailsAdapter().Adapt(model.BankDetails);
            // The model's PersonalDetails fill the DTO's BeneficiaryDetails. A null nested member
            // stays null, because both adapters used here return null for null.
            dto.BeneficiaryDetails = new MoneyTransferBeneficiaryPersonalDetailsAdapter().Adapt(model.PersonalDetails);
            dto.ReasonId = model.ReasonId;
            dto.TransferMethod = model.TransferMethod;
            dto.UserId = model.UserId;

            return dto;
        }
    }
}
