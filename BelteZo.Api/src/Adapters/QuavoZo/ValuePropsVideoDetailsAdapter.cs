/*
 * Copies a video's URL, default flag and language code from the VideoDetailsDto in the SignUp DTO
 * namespace into VideoDetails. ValuePropsDataAdapter uses it for each of its four video sets.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SignUp;
using BelteZo.Models;

namespace BelteZo.Api.Adapters.QuavoZo
{
    public class ValuePropsVideoDetailsAdapter : AdapterBase<VideoDetailsDto, VideoDetails>
    {
        public override VideoDetails Adapt(VideoDetailsDto dto)
        {
            if (dto == null)
                return null;

            return new VideoDetails
            {
                Url = dto.Url,
                IsDefault = dto.IsDefault,
                LanguageCode = dto.LanguageCode
            };
        }
    }
}
