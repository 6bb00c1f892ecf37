/*
 * Copies a quick-action item DTO's Id, Description, IconUrl, Deeplink and Tag into a
 * QuickActionItem model, field for field.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MiddleNav;
using BelteZo.Models.QuickActions;

namespace BelteZo.Api.Adapters.MiddleNav
{
    public class QuickActionItemsAdapter: AdapterBase<QuickActionItemDto, QuickActionItem>
    {
        public override QuickActionItem Adapt(QuickActionItemDto dto)
        {
            // A null DTO yields a null model rather than an empty item, so callers must check the
            // result.
            if (dto == null)
            {
                return null;
            }

            return new QuickActionItem
            {
                Id = dto.Id,
                Description = dto.Description,
                IconUrl = dto.IconUrl,
                Deeplink = dto.Deeplink,
                Tag = dto.Tag
            };
        }
    }
}
