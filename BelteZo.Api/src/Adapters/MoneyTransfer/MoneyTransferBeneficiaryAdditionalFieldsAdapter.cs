/*
 * Maps additional fields, each a field code and a field value, between DTO and model in both
 * directions.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBeneficiaryAdditionalFieldsAdapter : AdapterBase<AdditionalFieldsDto, AdditionalFields>
    {
        public override AdditionalFields Adapt(AdditionalFieldsDto dto)
        {
            // A null DTO returns default.
            if (dto == null) return default;
            return new AdditionalFields
            {
                FieldCode = dto.FieldCode,
                FieldValue = dto.FieldValue,
            };
        }

        /// <summary>
        /// This reverse direction copies the same two properties, only listed in the opposite
        /// order, which has no effect on the result.
        /// </summary>
        public override AdditionalFieldsDto Adapt(AdditionalFields model)
        {
            if (model == null) return default;
            return new AdditionalFieldsDto
            {
                FieldValue = model.FieldValue,
                FieldCode = model.FieldCode,
            };
        }
    }
}
