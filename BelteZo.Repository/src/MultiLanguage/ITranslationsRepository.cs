/*
 * Contract for caching translations per language code and file type. Saving takes raw XML text,
 * loading returns the cached entries as a string-to-string dictionary, and both accept
 * cancellation.
 */
using BelteZo.Localization;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Repository.MultiLanguage
{
    public interface ITranslationsRepository
    {
        Task SaveTranslationToCacheAsync(string languageCode, string xml, TranslationFileTypes translationFileType,
            CancellationToken cancellationToken);

        Task<Dictionary<string, string>> LoadTranslationFromCacheAsync(string languageCode,
            TranslationFileTypes translationFileType, CancellationToken cancellationToken);
    }
}
