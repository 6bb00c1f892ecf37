/*
 * Converts navigation fields both ways between DTO and model, copying the unique id, description,
 * field type, icon URL, navigation key, next field group id, title and IsGwHighlighted.
 * FieldsGroupAdapter uses the DTO-to-model direction for a group's navigation fields.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.InputFields;
using BelteZo.Models.InputFields;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class NavigationFieldsAdapter : AdapterBase<NavigationFieldDto, NavigationField>
    {
        public override NavigationField Adapt(NavigationFieldDto dto)
        {
            // A null DTO returns default.
            if (dto == null) return default;
            return new NavigationField
            {
                UniqueId = dto.UniqueId,
                Description = dto.Description,
                FieldType = dto.FieldType,
                IconUrl = dto.IconUrl,
                NavigationKey = dto.NavigationKey,
                NextFieldGroupId = dto.NextFieldGroupId,
                Title = dto.Title,
                IsGwHighlighted = dto.IsGwHighlighted,
            };
        }

        /// <summary>
        /// Mirror of the method above with the same eight properties, so both lists must change
        /// together.
        /// </summary>
        public override NavigationFieldDto Adapt(NavigationField model)
        {
            if (model == null) return default;
            return new NavigationFieldDto
            {
                UniqueId = model.UniqueId,
                Description = model.Description,
                FieldType = model.FieldType,
                IconUrl = model.IconUrl,
                NavigationKey = model.NavigationKey,
                NextFieldGroupId = model.NextFieldGroupId,
                Title = model.Title,
                IsGwHighlighted = model.IsGwHighlighted,
            };
        }
    }
}
