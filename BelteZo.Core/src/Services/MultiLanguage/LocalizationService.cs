/*
 * Provides the app's supported-language list and its translation resources. Languages are read
 * from the cache first and are fetched from the languages API only when the cache holds none; that
 * result is then stored for later calls. Translations for one language code are downloaded as two
 * files, strings and errors, and each is saved to the translations repository. They are then read
 * back from that repository into the static LocalizationHelpers properties that the rest of the
 * app reads.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.MultiLanguage;
using BelteZo.Api.Api.MultiLanguage;
using BelteZo.Api.Adapters.MultiLanguage;
using BelteZo.Repository.Cache;
using BelteZo.Repository.MultiLanguage;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Localization;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Core.Services.MultiLanguage
{
    public class LocalizationService : ILocalizationService
    {
        /// <summary>
        /// Besides the language list, this client also serves the per-language translation
        /// downloads.
        /// </summary>
        private readonly ILanguagesApi _translationsApi;
        private readonly ITranslationsRepository _translationsRepository;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly ICacheService _cacheService;

        public LocalizationService(ILanguagesApi supportedLanguagesApi, 
                                   ITranslationsRepository localizationRepository,
                                   IJsonSerializer jsonSerializer,
                                   ICacheService cacheService)
        {
            _translationsApi = supportedLanguagesApi;
            _translationsRepository = localizationRepository;
            _jsonSerializer = jsonSerializer;
            _cacheService = cacheService;
        }

        public async Task<IReadOnlyList<Language>> GetSupportedLanguagesAsync(CancellationToken cancellationToken)
        {
            // One adapter converts both ways: domain languages to cache rows before insertion, and
            // cache rows back to languages.
            var languageCacheAdapter = new LanguageCacheAdapter(_jsonSerializer);
            var cachedLanguages = await _cacheService.GetAllAsync<LanguageCache>().ConfigureAwait(false);

            // The API is called only when the cache is empty, so any cached row, even a partial
            // set, is returned as the whole list.
            if (!cachedLanguages.Any())
            {
                var supportedLanguagesDto = await _translationsApi.GetSupportedLanguagesAsync(cancellationToken).ConfigureAwait(false);
                var supportedLanguagesAdapter = new LanguageAdapter();
                var supportedLanguages = supportedLanguagesAdapter.Adapt(supportedLanguagesDto);
                // If the API call or adaptation throws, nothing is inserted and the next call
                // tries the API again.
                await _cacheService.InsertAsync(languageCacheAdapter.Adapt(supportedLanguages)).ConfigureAwait(false);

                return supportedLanguages;
            }
            else
            {
                return languageCacheAdapter.Adapt(cachedLanguages);
            }
        }

        public async Task DownloadTranslationsAsync(string languageCode, CancellationToken cancellationToken)
        {
            // Each file is saved right after its download, so if the errors download fails the
            // strings file stays saved but is not loaded.
            var stringTranslations = await _translationsApi.DownloadTranslationAsync(languageCode, TranslationFileTypes.Strings, cancellationToken).ConfigureAwait(false);
            await _translationsRepository.SaveTranslationToCacheAsync(languageCode, stringTranslations, TranslationFileTypes.Strings, cancellationToken).ConfigureAwait(false);
            var errorTranslations = await _translationsApi.DownloadTranslationAsync(languageCode, TranslationFileTypes.Errors, cancellationToken).ConfigureAwait(false);
            await _translationsRepository.SaveTranslationToCacheAsync(languageCode, errorTranslations, TranslationFileTypes.Errors, cancellationToken).ConfigureAwait(false);
            // Resources are read back from the repository rather than taken from the downloaded
            // values, so the helpers hold whatever the repository stored.
            await LoadTranslationsFromCacheAsync(languageCode, cancellationToken).ConfigureAwait(false);
        }

        private async Task LoadTranslationsFromCacheAsync(string languageCode, CancellationToken cancellationToken)
        {
            // These properties are static and shared app-wide; between the two awaits
            // StringResources already holds the new language while ErrorResources still holds the
            // previous one.
            LocalizationHelpers.StringResources = await _translationsRepository.LoadTranslationFromCacheAsync(languageCode, TranslationFileTypes.Strings, cancellationToken).ConfigureAwait(false);
            LocalizationHelpers.ErrorResources = await _translationsRepository.LoadTranslationFromCacheAsync(languageCode, TranslationFileTypes.Errors, cancellationToken).ConfigureAwait(false);
        }
    }
}
