/*
 * Shared base for the backend API wrappers: each subclass names its Module, and the base turns
 * that into a versioned URL prefix and sends requests through the injected API client. Every
 * helper that calls GetHeadersAsync starts from a fresh dictionary holding the subscription key
 * and API version headers. When authenticate is true, that dictionary also gets a bearer token
 * from the token manager, and helpers that take extra headers copy them over these defaults.
 * PostSignedJsonAsync also checks the reply's X-Signature header before it returns the result.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Api.Base
{
    public abstract class ApiBase
    {
        /// <summary>
        /// Does the HTTP work; every helper here sends through it.
        /// </summary>
        private readonly IApiClient _apiClient;
        /// <summary>
        /// Source of the access token, read only when authenticate is true.
        /// </summary>
        private readonly ITokenManager _tokenManager;


        /// <summary>
        /// Path segment naming the service, e.g. "ui" or "store" in the subclasses.
        /// </summary>
        protected internal abstract string Module { get; }

        /// <summary>
        /// Recomputed on each access from the configured Host, Module and VersionNumber, so
        /// overriding VersionNumber changes both the URL and the version header.
        /// </summary>
        protected internal string UrlBase =>
            $"{ApiConfigurationManager.Environment["Host"]}/{Module}/v{VersionNumber}";

        /// <summary>
        /// Subclasses may override this to target a later API version; GetHeadersAsync sends the
        /// same number in the API version header.
        /// </summary>
        protected internal virtual int VersionNumber => 1;

        protected ApiBase(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer)
        {
            _apiClient = apiClient;
            _tokenManager = tokenManager;
        }

        /// <summary>
        /// Bodyless POST with only the default headers; the client's reply comes back typed as
        /// TResult.
        /// </summary>
        protected async Task<TResult> PostAsync<TResult>(string requestUri, CancellationToken cancellationToken, bool authenticate = true)
        {
            var headers = await GetHeadersAsync(cancellationToken, authenticate);
            return await _apiClient.PostAsync<TResult>(requestUri, headers, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// GET with only the default headers; the overload further down also takes extra headers.
        /// </summary>
        protected async Task<T> GetAsync<T>(string requestUri, CancellationToken cancellationToken, bool authenticate = true)
        {
            var headers = await GetHeadersAsync(cancellationToken, authenticate);
            return await _apiClient.GetAsync<T>(requestUri, headers, cancellationToken).ConfigureAwait(false);
        }

        protected Task SendAsync(HttpMethod httpMethod, string requestUri, CancellationToken cancellationToken,
            bool authenticate = true)
        {
            return SendAsync(httpMethod, requestUri, null, cancellationToken, authenticate);
        }

        /// <summary>
        /// Extra headers are copied onto the defaults key by key, so a caller value replaces a
        /// default with the same name; for example, a caller's own Authorization value wins over
        /// the bearer token. The request has no body, and authenticate is also passed to the
        /// client.
        /// </summary>
        protected async Task SendAsync(HttpMethod httpMethod, string requestUri, IDictionary<string, string> headers,
            CancellationToken cancellationToken, bool authenticate = true)
        {
            var requestHeaders = await GetHeadersAsync(cancellationToken, authenticate);
            if (headers.Any())
            {
                foreach (var header in headers)
                {
                    requestHeaders[header.Key] = header.Value;
                }
            }

            await _apiClient.SendAsync(httpMethod, requestUri, null, requestHeaders, authenticate, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Uses only the default headers; the overload further down takes extra ones.
        /// </summary>
        protected async Task PutJsonAsync(string requestUri, object content, CancellationToken cancellationToken, bool authenticate = true)
        {
            var headers = await GetHeadersAsync(cancellationToken, authenticate);
            await _apiClient.PutJsonAsync(requestUri, content, headers, cancellationToken).ConfigureAwait(false);
        }

        protected async Task<T> PutJsonAsync<T>(string requestUri, object content, CancellationToken cancellationToken, bool authenticate = true)
        {
            var headers = await GetHeadersAsync(cancellationToken, authenticate);
            return await _apiClient.PutJsonAsync<T>(requestUri, content, headers, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Unlike the other helpers, this sends only the headers the caller passes, and builds no
        /// subscription, version or bearer header.
        /// </summary>
        protected async Task<TResult> PostFormAsync<TResult>(string requestUri, IDictionary<string, string> form, IDictionary<string, string> headers, CancellationToken cancellationToken, bool authenticate = true)
        {
            return await _apiClient.PostFormAsync<TResult>(requestUri, form, headers, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Same merge as SendAsync: caller headers overwrite defaults of the same name.
        /// </summary>
        protected async Task<T> GetAsync<T>(string requestUri, IDictionary<string, string> headers, CancellationToken cancellationToken, bool authenticate = true)
        {
            var requestHeaders = await GetHeadersAsync(cancellationToken, authenticate);
            if (headers.Any())
            {
                foreach (var header in headers)
                {
                    requestHeaders[header.Key] = header.Value;
                }
            }

            return await _apiClient.GetAsync<T>(requestUri, requestHeaders, cancellationToken).ConfigureAwait(false);
        }

        protected async Task<T> PostJsonAsync<T>(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken, bool authenticate = true)
        {
            var requestHeaders = await GetHeadersAsync(cancellationToken, authenticate);
            if (headers.Any())
            {
                foreach (var header in headers)
                {
                    requestHeaders[header.Key] = header.Value;
                }
            }

            return await _apiClient.PostJsonAsync<T>(requestUri, content, requestHeaders, cancellationToken).ConfigureAwait(false); ;
        }

        protected async Task<T> PatchJsonAsync<T>(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken, bool authenticate = true)
        {
            var requestHeaders = await GetHeadersAsync(cancellationToken, authenticate);
            if (headers.Any())
            {
                foreach (var header in headers)
                {
                    requestHeaders[header.Key] = header.Value;
                }
            }

            return await _apiClient.PatchJsonAsync<T>(requestUri, content, requestHeaders, cancellationToken).ConfigureAwait(false); ;
        }

        /// <summary>
        /// Signs the outgoing request with privateKey through the client and checks the reply's
        /// signature with publicKey. The two keys arrive here in the opposite order to the
        /// parameter list's use, and the client call takes only the private key.
        /// </summary>
        protected async Task<T> PostSignedJsonAsync<T>(string publicKey, string privateKey, string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken, bool authenticate = true)
        {
            var requestHeaders = await GetHeadersAsync(cancellationToken, authenticate);
            if (headers.Any())
            {
                foreach (var header in headers)
                {
                    requestHeaders[header.Key] = header.Value;
                }
            }

            var responseWithHeaders = await _apiClient.PostSignedJsonAsync<T>(privateKey, requestUri, content, requestHeaders, cancellationToken).ConfigureAwait(false);
            // A null reply passes null to ChangeType, which gives null for a reference T and
            // throws for any value T, nullable ones included.
            if (responseWithHeaders == null)
            {
                return (T)System.Convert.ChangeType(null, typeof(T));
            }
            // Any failure counts as an invalid signature. A null Headers gives a null signature,
            // and an empty value list or any exception while reading or verifying is caught. The
            // check runs against JsonData, not the deserialized TResult.
            bool isSignatureValid;
            try
            {
                var signature = responseWithHeaders.Headers?.GetValues("X-Signature").First();
                isSignatureValid = !string.IsNullOrWhiteSpace(signature) && DigitalSignatureHelper.VerifyDigitalSignature(responseWithHeaders.JsonData, signature, publicKey);
            }
            catch
            {
                isSignatureValid = false;
            }
            // An invalid reply is replaced by a fallback instead of throwing: false for bool, an
            // empty string for string, and null otherwise, which throws for a value T other than
            // bool just as in the null-reply case.
            if (!isSignatureValid)
            {
                if (typeof(T) == typeof(bool))
                {
                    return (T)System.Convert.ChangeType(false, typeof(T));
                }
                if (typeof(T) == typeof(string))
                {
                    return (T)System.Convert.ChangeType(string.Empty, typeof(T));
                }
                return (T)System.Convert.ChangeType(null, typeof(T));
            }
            // Only a reply whose signature verified reaches this line, and it returns the server's
            // deserialized value.
            return responseWithHeaders.TResult;
        }

        /// <summary>
        /// Same header merge as above; the reply body is not returned.
        /// </summary>
        protected async Task PostJsonAsync(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken, bool authenticate = true)
        {
            var requestHeaders = await GetHeadersAsync(cancellationToken, authenticate);
            if (headers.Any())
            {
                foreach (var header in headers)
                {
                    requestHeaders[header.Key] = header.Value;
                }
            }

            await _apiClient.PostJsonAsync(requestUri, content, requestHeaders, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// This is the headers overload that UserDeviceApi.SaveUniqueDeviceIdAsync uses, passing
        /// its own authenticate flag.
        /// </summary>
        protected async Task PutJsonAsync(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken, bool authenticate = true)
        {
            var requestHeaders = await GetHeadersAsync(cancellationToken, authenticate);
            if (headers.Any())
            {
                foreach (var header in headers)
                {
                    requestHeaders[header.Key] = header.Value;
                }
            }

            await _apiClient.PutJsonAsync(requestUri, content, requestHeaders, cancellationToken).ConfigureAwait(false);
        }

        protected async Task PostAsync(string requestUri, CancellationToken cancellationToken, bool authenticate = true)
        {
            var headers = await GetHeadersAsync(cancellationToken, authenticate);
            await _apiClient.PostAsync(requestUri, headers, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// content is passed to the client along with the URL and the default headers.
        /// </summary>
        protected async Task DeleteAsync(string requestUri, string content, CancellationToken cancellationToken, bool authenticate = true)
        {
            var headers = await GetHeadersAsync(cancellationToken, authenticate);
            await _apiClient.DeleteAsync(requestUri, content, headers, cancellationToken).ConfigureAwait(false);
        }

        protected async Task PostFormAsync(string requestUri, HttpContent content, CancellationToken cancellationToken, bool authenticate = true)
        {
            var headers = await GetHeadersAsync(cancellationToken, authenticate);
            await _apiClient.PostFormAsync(requestUri, content, headers, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Builds a new dictionary on each call, so a helper can add caller headers without
        /// touching other requests. Header names come from Settings and the subscription value from
        /// Environment; for example, with VersionNumber 1 the version header holds "1".
        /// </summary>
        private async Task<Dictionary<string, string>> GetHeadersAsync(CancellationToken cancellationToken, bool authenticate = true)
        {
            var headers = new Dictionary<string, string>
            {
                [ApiConfigurationManager.Settings["Headers:Keys:OcpApimSubscriptionKey"]] =
                    ApiConfigurationManager.Environment["OcpApimSubscriptionKey"]
            };

            var versionKey = ApiConfigurationManager.Settings["Headers:Keys:ApiVersion"];
            
            headers[versionKey] = VersionNumber.ToString();

            // When authenticate is false, no token is requested and no Authorization header is
            // added.
            if (authenticate)
            {
                // If the token manager returns null, the header still goes out, holding only
                // "bearer " with no token.
                var token = await _tokenManager.GetTokenAsync(cancellationToken).ConfigureAwait(false);

                headers[ApiConfigurationManager.Settings["Headers:Keys:Authorization"]] =
                    "bearer " + token?.AccessToken;
            }

            return headers;
        }
    }
}
