/*
 * Supplies language data from two sources. The supported-language list comes through ApiBase's GET
 * under the module URL base. Translation resource text is fetched as a string directly from the
 * CDN address in the settings, bypassing that base. The API client is kept in a field for this
 * direct call.
 */
using BelteZo.Api.Api;
using BelteZo.Api.Api.MultiLanguage;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.MultiLanguage;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Localization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.MultiLanguage
{
    public class LanguagesApi : ApiBase, ILanguagesApi
    {
        private readonly IApiClient _apiClient;

        protected internal override string Module => "multi-language";

        public LanguagesApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
            _apiClient = apiClient;
        }

        public async Task<IReadOnlyList<LanguageDto>?> GetSupportedLanguagesAsync(System.Threading.CancellationToken cancellationToken)
        {
            string url = UrlBase + "/supported-languages";

            // With authenticate set to false, no bearer token is attached to this request.
            return await GetAsync<IReadOnlyList<LanguageDto>>(url, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
        /// A null, empty or whitespace language code returns an empty string without sending any
        /// request.
        /// </summary>
        public async Task<string> DownloadTranslationAsync(string? languageCode, TranslationFileTypes translationFileType, System.Threading.CancellationToken cancellationToken)
        {
            if (!string.IsNullOrWhiteSpace(languageCode))
            {
                string filetype = string.Empty;

                switch (translationFileType)
                {
                    case TranslationFileTypes.Strings:
                        filetype = "strings";
                        break;
                    case TranslationFileTypes.Errors:
                        filetype = "errors";
                        break;
                }

                // For code "de" and Strings, the URL is the CDN setting followed by
                // "/lang-resource-files/de.strings.resx". The code is inserted exactly as given,
                // with no trimming or escaping.
                string url = ApiConfigurationManager.Settings["CDN"] + "/lang-resource-files/" + languageCode + "." + filetype + ".resx";

                return await _apiClient.GetStringAsync(url, cancellationToken).ConfigureAwait(false);
            }
            else
                return string.Empty;
        }
    }
}
