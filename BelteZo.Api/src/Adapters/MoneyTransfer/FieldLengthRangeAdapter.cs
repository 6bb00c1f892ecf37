/*
 * Copies a field length range's Min and Max between DTO and model in either direction. The values
 * pass through unchanged, so a pair such as Min 10 and Max 5 arrives exactly as given.
 * ValidationRulesAdapter uses it for each rule's LengthRange.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.InputFields;
using BelteZo.Models.InputFields;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class FieldLengthRangeAdapter : AdapterBase<FieldLengthRangeDto, FieldLengthRange>
    {
        public override FieldLengthRange Adapt(FieldLengthRangeDto dto)
        {
            if (dto == null) return default;
            return new FieldLengthRange
            {
                Max = dto.Max,
                Min = dto.Min,
            };
        }

        /// <summary>
        /// The model-to-DTO mirror of the method above.
        /// </summary>
        public override FieldLengthRangeDto Adapt(FieldLengthRange model)
        {
            if (model == null) return default;
            return new FieldLengthRangeDto
            {
                Max = model.Max,
                Min = model.Min,
            };
        }
    }
}
