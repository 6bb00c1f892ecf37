/*
 * Declares listing the supported languages and downloading translations for one language code; the
 * download returns no value.
 */
using BelteZo.Models.MultiLanguage;

namespace BelteZo.Core.Services.MultiLanguage
{
    public interface ILocalizationService
    {
        Task<IReadOnlyList<Language>> GetSupportedLanguagesAsync(CancellationToken cancellationToken);
        Task DownloadTranslationsAsync(string languageCode, CancellationToken cancellationToken);
    }
}
