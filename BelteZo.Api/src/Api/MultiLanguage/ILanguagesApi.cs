/*
 * Fetches the supported languages and downloads the translation for a language code and
 * TranslationFileTypes value, returned as a string.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.MultiLanguage;
using BelteZo.Localization;

namespace BelteZo.Api.Api.MultiLanguage
{
    public interface ILanguagesApi
    {
        Task<IReadOnlyList<LanguageDto>> GetSupportedLanguagesAsync(CancellationToken cancellationToken);
        Task<string> DownloadTranslationAsync(string languageCode, TranslationFileTypes resourceType, CancellationToken cancellationToken);
    }
}
