/*
 * Maps beneficiary bank details both ways between DTO and model, copying the account number, two
 * address lines, bank and branch codes and names, and the IsBranchSelected flag.
 * MoneyTransferBeneficiaryAdapter uses the DTO-to-model direction and reads the resulting
 * AccountNumber for direct transfers.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBeneficiaryBankDetailsAdapter : AdapterBase<MoneyTransferBeneficiaryBankDetailsDto, MoneyTransferBeneficiaryBankDetails>
    {
        public override MoneyTransferBeneficiaryBankDetails Adapt(MoneyTransferBeneficiaryBankDetailsDto dto)
        {
            // A null DTO returns default. That leaves the beneficiary's BankDetails null, and for
            // a direct transfer it also leaves the phone number null.
            if (dto == null) return default;
            return new MoneyTransferBeneficiaryBankDetails
            {
                AccountNumber = dto.AccountNumber,
                Address1 = dto.Address1,
                Address2 = dto.Address2,
                BankBranchCode = dto.BankBranchCode,
                BankBranchName = dto.BankBranchName,
                BankCode = dto.BankCode,
                BankName = dto.BankName,
                IsBranchSelected = dto.IsBranchSelected,
            };
        }

        /// <summary>
        /// The model-to-DTO mirror. A property added to one method must also be added to the other.
        /// </summary>
        public override MoneyTransferBeneficiaryBankDetailsDto Adapt(MoneyTransferBeneficiaryBankDetails model)
        {
            if (model == null) return default;
            return new MoneyTransferBeneficiaryBankDetailsDto
            {
                AccountNumber = model.AccountNumber,
                Address1 = model.Address1,
                Address2 = model.Address2,
                BankBranchCode = model.BankBranchCode,
                BankBranchName = model.BankBranchName,
                BankCode = model.BankCode,
                BankName = model.BankName,
                IsBranchSelected = model.IsBranchSelected,
            };
        }
    }
}
