/*
 * Converts beneficiary bank details in both directions between the DTO and the BankSearch model,
 * copying AccountNumber, BankId and BranchId. MoneyTransferBeneficiaryRequestAdapter uses the
 * model-to-DTO overload.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Models.MoneyTransfer.BankSearch;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBeneficiaryRequestBankDetailsAdapter : AdapterBase<MoneyTransferBeneficiaryRequestBankDetailsDto, MoneyTransferBeneficiaryRequestBankDetails>
    {
        public override MoneyTransferBeneficiaryRequestBankDetails Adapt(MoneyTransferBeneficiaryRequestBankDetailsDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The full namespace pins the constructed model to the type under BankSearch.
            MoneyTransferBeneficiaryRequestBankDetails model = new BelteZo.Models.MoneyTransfer.BankSearch.MoneyTransferBeneficiaryRequestBankDetails();

            model.AccountNumber = dto.AccountNumber;
            model.BankId = dto.BankId;
            model.BranchId = dto.BranchId;

            return model;
        }

        /// <summary>
        /// This reverse overload copies the same three fields, so a DTO-to-model-to-DTO round trip
        /// returns equal values. A null input again gives null.
        /// </summary>
        public override MoneyTransferBeneficiaryRequestBankDetailsDto Adapt(MoneyTransferBeneficiaryRequestBankDetails model)
        {
            if (model == null)
            {
                return null;
            }

            MoneyTransferBeneficiaryRequestBankDetailsDto dto = new MoneyTransferBeneficiaryRequestBankDetailsDto();

            dto.AccountNumber = model.AccountNumber;
            dto.BankId = model.BankId;
            dto.BranchId = model.BranchId;

            return dto;
        }
    }
}
