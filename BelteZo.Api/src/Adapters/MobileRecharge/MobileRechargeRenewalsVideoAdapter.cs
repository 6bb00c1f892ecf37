/*
 * Converts a video-details DTO, a type from the SignUp DTO namespace, into the VideoDetails model,
 * keeping the URL, default flag and language code. The deactivation-details adapter uses it for
 * renewal videos.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SignUp;
using BelteZo.Models;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeRenewalsVideoAdapter : AdapterBase<VideoDetailsDto, VideoDetails>
    {
        public override VideoDetails Adapt(VideoDetailsDto dto)
        {
            if (dto == null) return default;
            return new VideoDetails
            {
                Url = dto.Url,
                IsDefault = dto.IsDefault,
                LanguageCode = dto.LanguageCode,
            };
        }
    }
}
