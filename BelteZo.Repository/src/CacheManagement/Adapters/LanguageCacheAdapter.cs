/*
 * Copies the eight Language fields one to one between the model and a LanguageCache row, with no
 * JSON columns. Null on either side gives null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.MultiLanguage;
using BelteZo.Repository.CacheManagement.Tables;
using System.Diagnostics.CodeAnalysis;


namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class LanguageCacheAdapter : CacheAdapterBase<LanguageCache, Language>
    {
        public LanguageCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override Language Adapt([MaybeNull] LanguageCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // The video flag is named IsVideoLangauge on the row and IsVideoLanguage on the model.
            // This line and its match in the other Adapt must change together if either property
            // is renamed.
            return new Language()
            {
                CountryCode = cache.CountryCode,
                Culture = cache.Culture,
                Description = cache.Description,
                NativeName = cache.NativeName,
                Name = cache.Name,
                TitleText = cache.TitleText,
                ContinueText = cache.ContinueText,
                IsVideoLanguage = cache.IsVideoLangauge
            };
        }

        public override LanguageCache Adapt([MaybeNull] Language model)
        {
            if(model == null)
            {
                return null;
            }

            // Sets the same eight fields as the read direction, so a round trip keeps every value.
            return new LanguageCache()
            {
                CountryCode = model.CountryCode,
                Culture = model.Culture,
                Description = model.Description,
                NativeName = model.NativeName,
                Name = model.Name,
                TitleText = model.TitleText,
                ContinueText = model.ContinueText,
                IsVideoLangauge = model.IsVideoLanguage
            };
        }
    }
}
