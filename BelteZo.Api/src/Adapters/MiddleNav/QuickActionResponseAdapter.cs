/*
 * Builds a QuickActionResponse from its DTO. The DTO's Details go to QuickActionItemsAdapter to
 * become QuickActions, and IsActive is copied directly.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuickActions;
using BelteZo.Models.DashboardMiddleNav;

namespace BelteZo.Api.Adapters.MiddleNav
{
    public class QuickActionResponseAdapter : AdapterBase<QuickActionResponseDto, QuickActionResponse>
    {
        public override QuickActionResponse Adapt(QuickActionResponseDto dto)
        {
            // Null input returns null before any nested adapter is created.
            if (dto == null)
            {
                return null;
            }

            return new QuickActionResponse()
            {
                QuickActions = new QuickActionItemsAdapter().Adapt(dto.Details),
                IsActive = dto.IsActive,
            };
        }
    }
}
