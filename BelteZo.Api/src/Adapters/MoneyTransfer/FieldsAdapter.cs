/*
 * Converts input fields both ways between DTO and model. Plain properties are copied, while
 * ValidationRules goes to ValidationRulesAdapter and DropdownOptions to DropDownOptionAdapter.
 * ValidationRulesAdapter in turn sends each rule's LengthRange to FieldLengthRangeAdapter. All
 * three adapters define both directions, so a field keeps its nested rules and options across a
 * round trip.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.InputFields;
using BelteZo.Models.InputFields;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class FieldsAdapter : AdapterBase<FieldDto, Field>
    {
        public override Field Adapt(FieldDto dto)
        {
            // A null DTO returns default before the nested adapters are created. A null
            // ValidationRules or DropdownOptions is handed on to its adapter as is.
            if (dto == null) return default;
            return new Field
            {
                Id = dto.Id,
                UniqueId = dto.UniqueId,
                FieldType = dto.FieldType,
                IsRequired = dto.IsRequired,
                Placeholder = dto.Placeholder,
                Label = dto.Label,
                FieldCode = dto.FieldCode,
                Prefix = dto.Prefix,
                Suffix = dto.Suffix,
                ValidationRules = new ValidationRulesAdapter().Adapt(dto.ValidationRules),
                DropdownOptions = new DropDownOptionAdapter().Adapt(dto.DropdownOptions),
                IsGwHighlighted = dto.IsGwHighlighted,
            };
        }

        /// <summary>
        /// Mirror of the DTO-to-model method with the same twelve properties, so the two lists must
        /// stay in step.
        /// </summary>
        public override FieldDto Adapt(Field model)
        {
            if (model == null) return default;
            return new FieldDto
            {
                Id = model.Id,
                UniqueId = model.UniqueId,
                FieldType = model.FieldType,
                IsRequired = model.IsRequired,
                Placeholder = model.Placeholder,
                Label = model.Label,
                FieldCode = model.FieldCode,
                Prefix = model.Prefix,
                Suffix = model.Suffix,
                ValidationRules = new ValidationRulesAdapter().Adapt(model.ValidationRules),
                DropdownOptions = new DropDownOptionAdapter().Adapt(model.DropdownOptions),
                IsGwHighlighted = model.IsGwHighlighted,
            };
        }
    }
}
