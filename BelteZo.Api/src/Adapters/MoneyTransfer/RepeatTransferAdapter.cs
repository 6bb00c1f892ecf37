/*
 * Builds RepeatTransfer from its DTO by converting the beneficiary and Country with their
 * adapters. It copies the beneficiary id, country code, full name, send amount, send currency and
 * transfer type directly.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Base;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class RepeatTransferAdapter : AdapterBase<RepeatTransferDto, BelteZo.Models.MoneyTransfer.RepeatTransfer>
    {
        public override BelteZo.Models.MoneyTransfer.RepeatTransfer Adapt(RepeatTransferDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            BelteZo.Models.MoneyTransfer.RepeatTransfer model = new RepeatTransfer();

            model.MoneyTransferBeneficiary = new MoneyTransferBeneficiaryAdapter().Adapt(dto.MoneyTransferBeneficiary);
            // Country goes through CorridorAdapter, so the model holds that adapter's type while
            // CountryCode is copied separately as a plain value.
            model.Country = new CorridorAdapter().Adapt(dto.Country);
            model.MoneyTransferBeneficiaryId = dto.MoneyTransferBeneficiaryId;
            model.CountryCode = dto.CountryCode;
            model.FullName = dto.FullName;
            // SendAmount and SendCurrency are assigned directly, not converted through
            // TransactionAmountAdapter as in the other transfer adapters.
            model.SendAmount = dto.SendAmount;
            model.SendCurrency = dto.SendCurrency;
            model.TransferType = dto.TransferType;

            return model;
        }
    }
}
