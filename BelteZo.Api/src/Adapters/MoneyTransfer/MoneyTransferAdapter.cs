/*
 * Converts a MoneyTransferDto into the MoneyTransfer model by copying most fields one to one and
 * normalising the status text. The send amount, receive amount and cash pickup details go to their
 * own adapters. MoneyTransferPostResponseAdapter uses this adapter for the transaction inside a
 * post response, so the same status rule applies there.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferAdapter : AdapterBase<MoneyTransferDto, BelteZo.Models.MoneyTransfer.MoneyTransfer>
    {
        public override BelteZo.Models.MoneyTransfer.MoneyTransfer Adapt(MoneyTransferDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            // Status is copied first and then replaced with "SUCCESSFUL" when EqualsCI matches it
            // against "COMPLETED". Any other value, such as "PENDING", passes through unchanged.
            var status = dto.Status;
            if(dto.Status.EqualsCI("COMPLETED"))
            {
                status = "SUCCESSFUL";
            }

            BelteZo.Models.MoneyTransfer.MoneyTransfer model = new BelteZo.Models.MoneyTransfer.MoneyTransfer();
            model.Id = dto.Id;
            model.BeneficiaryFullName = dto.BeneficiaryFullName;
            // The send and receive amounts are converted through TransactionAmountAdapter rather
            // than assigned, so the model receives model-typed amount objects.
            model.SendAmount = new TransactionAmountAdapter().Adapt(dto.SendAmount); ;
            model.ReceiveAmount = new TransactionAmountAdapter().Adapt(dto.ReceiveAmount); ;
            model.TransferMethod = dto.TransferMethod;
            model.DateSent = dto.DateSent;
            model.ReferralCode = dto.ReferralCode;
            model.Status = status;
            model.Remarks = dto.Remarks;
            model.BeneficiaryPhoneNumber = dto.BeneficiaryPhoneNumber;
            model.DelayType = dto.DelayType;
            model.DelayStartDate = dto.DelayStartDate;
            model.DelayEndDate = dto.DelayEndDate;
            model.DelayTimeRemainingInHours = dto.DelayTimeRemainingInHours;
            model.DelayCountryCode = dto.DelayCountryCode;
            model.DelayCountryName = dto.DelayCountryName;
            model.FirstName = dto.FirstName;
            model.LastName = dto.LastName;
            // The DTO property CashPickupTransferDetailsDto feeds the model's
            // CashPickupTransferDetails. The names differ on the two sides, so a rename must touch
            // both.
            model.CashPickupTransferDetails = new CashPickupTransferDetailsAdapter().Adapt(dto.CashPickupTransferDetailsDto);
            model.TransferSummary = dto.TransferSummary;

            return model;
        }
    }
}
