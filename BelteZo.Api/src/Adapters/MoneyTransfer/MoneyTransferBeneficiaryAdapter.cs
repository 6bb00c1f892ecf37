/*
 * Converts a money-transfer beneficiary DTO into its model. Bank details go through
 * MoneyTransferBeneficiaryBankDetailsAdapter and the other fields are copied. For a direct
 * transfer, the phone number is then replaced by the bank account number.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBeneficiaryAdapter : AdapterBase<MoneyTransferBeneficiaryDto, MoneyTransferBeneficiary>
    {
        public override MoneyTransferBeneficiary Adapt(MoneyTransferBeneficiaryDto dto)
        {
            if (dto == null) return default;
            // The model is built in full first so that the check below can read the already
            // adapted BankDetails.
            var beneficiary = new MoneyTransferBeneficiary
            {
                Id = dto.Id,
                BankDetails = new MoneyTransferBeneficiaryBankDetailsAdapter().Adapt(dto.BankDetails),
                RemarksForFailed = dto.RemarksForFailed,
                CashPickUpProvider = dto.CashPickUpProvider,
                MoneyTransferPurpose = dto.MoneyTransferPurpose,
                TransferMethod = dto.TransferMethod,
                BeneficiaryDate = dto.BeneficiaryDate,
                IsManualApproval = dto.IsManualApproval,
                Status = dto.Status,
                FirstName = dto.FirstName,
                MiddleName = dto.MiddleName,
                LastName = dto.LastName,
                FullName = dto.FullName,
                CountryCode2 = dto.CountryCode2,
                CountryName = dto.CountryName,
                SubStatus = dto.SubStatus,
                PhoneNumber = dto.PhoneNumber,
                CanPerformTransaction = dto.CanPerformTransaction,
                TransactionFailureReason = dto.TransactionFailureReason,
                ProviderLogo = dto.ProviderLogo,
                ProviderName = dto.ProviderName,
            };

            // If TransferMethod matches "DIRECTTRANSFER" under the EqualsCI helper, PhoneNumber
            // takes the account number. For example, a DTO phone of 555 with account 12345 ends
            // with PhoneNumber 12345. With no bank details the ?. yields null, so PhoneNumber
            // becomes null rather than keeping the DTO's value.
            if (beneficiary.TransferMethod.EqualsCI("DIRECTTRANSFER"))
                beneficiary.PhoneNumber = beneficiary.BankDetails?.AccountNumber;

            return beneficiary;
        }
    }
}
