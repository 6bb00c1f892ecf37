/*
 * Converts a video DTO, with its URL, default flag and language code, into a VideoDetails model in
 * one direction. It returns null when there is no DTO.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SignUp;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class CreatePasswordVideoAdapter : AdapterBase<VideoDetailsDto, VideoDetails>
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
