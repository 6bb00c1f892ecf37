/*
 * Maps dropdown options both ways, copying the display value and the stored value. FieldsAdapter
 * calls it in both directions for a field's dropdown options.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.InputFields;
using BelteZo.Models.InputFields;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class DropDownOptionAdapter : AdapterBase<DropdownOptionDto, DropdownOption>
    {
        public override DropdownOption Adapt(DropdownOptionDto dto)
        {
            if (dto == null) return default;
            return new DropdownOption
            {
                DisplayValue = dto.DisplayValue,
                Value = dto.Value,
            };
        }

        /// <summary>
        /// A null model returns default, the same as the DTO-to-model direction.
        /// </summary>
        public override DropdownOptionDto Adapt(DropdownOption model)
        {
            if (model == null) return default;
            return new DropdownOptionDto
            {
                DisplayValue = model.DisplayValue,
                Value = model.Value,
            };
        }
    }
}
