/*
 * Converts the detail DTO of one transfer into MoneyTransferDetails. It normalises the status and
 * converts the three amounts with one shared TransactionAmountAdapter. Bank, beneficiary, status
 * step and cash pickup parts go to their own adapters. Rate, purpose, method, date, referral code,
 * remarks, pin and receipt URI are copied as they are.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Details;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferDetailsAdapter : AdapterBase<MoneyTransferDetailsDto, BelteZo.Models.MoneyTransfer.MoneyTransferDetails> 
    {
        public override BelteZo.Models.MoneyTransfer.MoneyTransferDetails Adapt(MoneyTransferDetailsDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            // This one instance serves SendAmount, ReceiveAmount and Fee in turn.
            var transAmountAdapter = new TransactionAmountAdapter();
            var status = dto.Status;
            // This follows the same rule as MoneyTransferAdapter: a status that EqualsCI matches
            // with "COMPLETED" becomes "SUCCESSFUL", and other values pass through. The list and
            // detail models therefore carry the same word.
            if (dto.Status.EqualsCI("COMPLETED"))
            {
                status = "SUCCESSFUL";
            }

            BelteZo.Models.MoneyTransfer.MoneyTransferDetails model = new BelteZo.Models.MoneyTransfer.MoneyTransferDetails();

            model.BeneficiaryFullName = dto.BeneficiaryFullName;
            model.ConversionRate = dto.ConversionRate;            
            model.SendAmount = transAmountAdapter.Adapt(dto.SendAmount); ;
            model.ReceiveAmount = transAmountAdapter.Adapt(dto.ReceiveAmount); ;
            model.Fee = transAmountAdapter.Adapt(dto.Fee); ;
            model.BankDetails = new MoneyTransferBeneficiaryBankDetailsAdapter().Adapt(dto.BankDetails);
            model.BeneficiaryDetails = new MoneyTransferBeneficiaryPersonalDetailsAdapter().Adapt(dto.BeneficiaryDetails);
            model.MoneyTransferPurpose = dto.MoneyTransferPurpose;
            model.TransferMethod = dto.TransferMethod;
            model.DateSent = dto.DateSent;
            model.ReferralCode = dto.ReferralCode;
            model.Status = status;
            model.Remarks = dto.Remarks;
            model.Pin = dto.Pin;
            // The status steps are handed to MoneyTransferStatusStepAdapter, which copies the step
            // timestamps, status, message and position flags without changing the status text.
            model.MoneyTransferStatusSteps = new MoneyTransferStatusStepAdapter().Adapt(dto.MoneyTransferStatusSteps);
            model.ReceiptUri = dto.ReceiptUri;
            model.CashPickupTransferDetails = new CashPickupTransferDetailsAdapter().Adapt(dto.CashPickupTransferDetailsDto);

            return model;
        }
    }
}
