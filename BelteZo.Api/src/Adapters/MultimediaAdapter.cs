/*
 * Copies a multimedia DTO into the Multimedia model field by field: feature id and name,
 * identifier, language, nationality code, type, thumbnail and URL. A null DTO yields null rather
 * than an empty model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class MultimediaAdapter : AdapterBase<MultimediaDto, Multimedia>
    {
        public override Multimedia Adapt(MultimediaDto dto)
        {
            if (dto == null)
                return null;
            return new Multimedia
            {
                FeatureId = dto.FeatureId,
                FeatureName = dto.FeatureName,
                Identifier = dto.Identifier,
                Language = dto.Language,
                NationalityCode = dto.NationalityCode,
                Type = dto.Type,
                ThumbnailUrl = dto.ThumbnailUrl,
                Url = dto.Url
            };
        }
    }
}
