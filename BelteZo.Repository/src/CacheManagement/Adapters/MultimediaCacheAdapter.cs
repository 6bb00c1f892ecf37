/*
 * Converts between the cached multimedia row and the Multimedia model in both directions. The
 * identifier, language, nationality, URL and feature fields copy across unchanged, and Type goes
 * through the serializer the base class holds. The base class's list overloads call these two
 * single-item overrides for each element.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Repository.CacheManagement.Tables;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    /// <summary>
    /// Type is the only field stored as JSON; the others are plain strings or identifiers.
    /// </summary>
    public class MultimediaCacheAdapter : CacheAdapterBase<MultimediaCache, Multimedia>
    {
        public MultimediaCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override Multimedia Adapt(MultimediaCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // Type is parsed back as MultimediaType, so the row's Type column must hold text
            // written by the Serialize call in the reverse mapping.
            return new Multimedia
            {
                Type = JsonSerializer.Deserialize<MultimediaType>(cache.Type),
                Identifier = cache.Identifier,
                Language = cache.Language,
                NationalityCode = cache.NationalityCode,
                ThumbnailUrl = cache.ThumbnailUrl,
                Url = cache.Url,
                FeatureId = cache.FeatureId,
                FeatureName = cache.FeatureName
            };
        }

        public override MultimediaCache Adapt(Multimedia model)
        {
            if (model == null)
            {
                return null;
            }

            // Type is written with the same serializer the read mapping uses, so a row read back
            // gives the same model.
            return new MultimediaCache
            {
                Type = JsonSerializer.Serialize(model.Type),
                Identifier = model.Identifier,
                Language = model.Language,
                NationalityCode = model.NationalityCode,
                ThumbnailUrl = model.ThumbnailUrl,
                Url = model.Url,
                FeatureId = model.FeatureId,
                FeatureName = model.FeatureName
            };
        }
    }
}
