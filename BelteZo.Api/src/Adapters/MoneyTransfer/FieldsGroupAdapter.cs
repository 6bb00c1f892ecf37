/*
 * Builds a field-group model from its DTO. Input fields, navigation fields and banners each go to
 * their own adapter, and the title, description, both ids and the GwTooltip and GwIdentifier
 * values are copied. Unlike its nested adapters, this class defines only the DTO-to-model
 * direction.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.InputFields;
using BelteZo.Models.InputFields;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class FieldsGroupAdapter : AdapterBase<FieldGroupDto, FieldGroup>
    {
        public override FieldGroup Adapt(FieldGroupDto dto)
        {
            if (dto == null) return default;
            return new FieldGroup
            {
                InputFields = new FieldsAdapter().Adapt(dto.InputFields),
                Title = dto.Title,
                NavigationFields = new NavigationFieldsAdapter().Adapt(dto.NavigationFields),
                Banners = new BannersAdapter().Adapt(dto.Banners),
                Description = dto.Description,
                Id = dto.Id,
                UniqueId = dto.UniqueId,
                GwTooltipIndex = dto.GwTooltipIndex,
                GwTooltipPosition = dto.GwTooltipPosition,
                GwTooltipTitle = dto.GwTooltipTitle,
                GwTooltipDescription = dto.GwTooltipDescription,
                GwIdentifier = dto.GwIdentifier,
            };
        }
    }
}
