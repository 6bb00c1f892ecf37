/*
 * Converts beneficiary personal details in both directions between
 * MoneyTransferBeneficiaryPersonalDetailsDto and the model. It copies country, name parts, full
 * name, phone and provider name, and passes AdditionalFields through
 * MoneyTransferBeneficiaryAdditionalFieldsAdapter in the matching direction.
 * MoneyTransferBeneficiaryRequestAdapter uses the model-to-DTO side and
 * MoneyTransferDetailsAdapter uses the DTO-to-model side.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBeneficiaryPersonalDetailsAdapter : AdapterBase<MoneyTransferBeneficiaryPersonalDetailsDto, BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiaryPersonalDetails>
    {
        public override MoneyTransferBeneficiaryPersonalDetails Adapt(MoneyTransferBeneficiaryPersonalDetailsDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            MoneyTransferBeneficiaryPersonalDetails model = new BelteZo.Models.MoneyTransfer.MoneyTransferBeneficiaryPersonalDetails();

            model.CountryCode2 = dto.CountryCode2;
            model.CountryName = dto.CountryName;
            model.FirstName = dto.FirstName;
            model.LastName = dto.LastName;
            model.MiddleName = dto.MiddleName;
            // FullName is copied next to the name parts rather than built from them, so it can
            // differ from FirstName, MiddleName and LastName.
            model.FullName = dto.FullName;
            model.PhoneNumber = dto.PhoneNumber;
            model.ProviderName = dto.ProviderName;
            model.AdditionalFields = new MoneyTransferBeneficiaryAdditionalFieldsAdapter().Adapt(dto.AdditionalFields); ;

            return model;
        }

        /// <summary>
        /// This mirrors the first overload. Keep both field lists in step, because a field added to
        /// only one of them is lost on a round trip.
        /// </summary>
        public override MoneyTransferBeneficiaryPersonalDetailsDto Adapt(MoneyTransferBeneficiaryPersonalDetails model)
        {
            if (model == null)
            {
                return null;
            }

            MoneyTransferBeneficiaryPersonalDetailsDto dto = new MoneyTransferBeneficiaryPersonalDetailsDto();

            dto.CountryCode2 = model.CountryCode2;
            dto.CountryName = model.CountryName;
            dto.FirstName = model.FirstName;
            dto.LastName = model.LastName;
            dto.MiddleName = model.MiddleName;
            dto.FullName = model.FullName;
            dto.PhoneNumber = model.PhoneNumber;
            dto.ProviderName = model.ProviderName;
            dto.AdditionalFields = new MoneyTransferBeneficiaryAdditionalFieldsAdapter().Adapt(model.AdditionalFields);

            return dto;
        }
    }
}
