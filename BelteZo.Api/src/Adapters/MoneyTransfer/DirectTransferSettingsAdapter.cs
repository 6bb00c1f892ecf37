/*
 * Maps DirectTransferSettingsDto onto the DirectTransferSettings model, copying the monthly and
 * per-transfer amount limits, the beneficiary count cap, Fee and VAT one to one.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Base;
namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class DirectTransferSettingsAdapter : AdapterBase<DirectTransferSettingsDto, DirectTransferSettings>
    {
        public override DirectTransferSettings Adapt(DirectTransferSettingsDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // Values are copied as they are, with no range checks, so whatever the DTO holds
            // reaches the model unchanged.
            DirectTransferSettings model = new DirectTransferSettings();
            model.MaxAmountToSendPerMonth = dto.MaxAmountToSendPerMonth;
            model.MaxAmoutToSend = dto.MaxAmoutToSend;
            model.MinAmoutToSend = dto.MinAmoutToSend;
            model.MaxBeneficiariesCount = dto.MaxBeneficiariesCount;
            model.Fee = dto.Fee;
            model.VAT = dto.VAT;

            return model;
        }
    }
}
