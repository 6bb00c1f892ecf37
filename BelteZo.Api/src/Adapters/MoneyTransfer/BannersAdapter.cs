/*
 * Converts banners both ways between DTO and model using mirror-image field lists. A banner
 * adapted one way and then back keeps its unique id, content type and URL, description, display
 * type, title, icon URL and IsGwHighlighted flag.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.InputFields;
using BelteZo.Models.InputFields;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class BannersAdapter : AdapterBase<BannerDto, Banner>
    {
        public override Banner Adapt(BannerDto dto)
        {
            // FieldsGroupAdapter passes a group's banners here. A null DTO returns default.
            if (dto == null) return default;
            return new Banner
            {
                UniqueId = dto.UniqueId,
                ContentType = dto.ContentType,
                ContentUrl = dto.ContentUrl,
                Description = dto.Description,
                DisplayType = dto.DisplayType,
                Title = dto.Title,
                IconUrl = dto.IconUrl,
                IsGwHighlighted = dto.IsGwHighlighted,
            };
        }

        /// <summary>
        /// This is the reverse direction. A property added to one method must also be added here,
        /// or it is lost on a round trip.
        /// </summary>
        public override BannerDto Adapt(Banner model)
        {
            if (model == null) return default;
            return new BannerDto
            {
                UniqueId = model.UniqueId,
                ContentType = model.ContentType,
                ContentUrl = model.ContentUrl,
                Description = model.Description,
                DisplayType = model.DisplayType,
                Title = model.Title,
                IconUrl = model.IconUrl,
                IsGwHighlighted = model.IsGwHighlighted,
            };
        }
    }
}
