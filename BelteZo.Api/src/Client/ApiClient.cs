/*
 * Sends HTTP requests to a backend API through one lazily created HttpClient, and turns the
 * outcome into typed results or app-specific exceptions. The public Get, Post, Put, Patch and
 * Delete helpers build JSON, form or string content. They pass it to SendAsync<TResult>, or to
 * SendSignedAsync<TResult> for requests that carry an X-Signature header. Both first check
 * connectivity, then add language, client and device headers whose keys come from configuration,
 * and send with ResponseHeadersRead. Successful responses go to HandleSuccessStatusCodeAsync;
 * failed ones are mapped by status code. Failures are reported through LogApiException to the
 * event tracking manager, which is not awaited.
 */
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Api;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Models;
using BelteZo.Models.MultiLanguage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BelteZo.Api.Client
{
    public class ApiClient : IApiClient
    {
        private const string JsonMediaFormat = "application/json";
        private const string FormUrlEncodedMediaFormat = "application/x-www-form-urlencoded";
        private const string CacheControlHeaderKey = "Cache-Control";
        private const string CacheControlNoCacheHeaderValue = "no-cache";

        private readonly IJsonSerializer _jsonSerializer;
        private readonly IHttpMessageHandlerFactory _httpMessageHandlerFactory;
        private readonly IConnectivityService _connectivityService;
        private readonly IEventTrackingManager _eventTrackingManager;
        private readonly ISecureStorage _secureStorage;
        private readonly IPlatformService _platformService;

        /// <summary>
        /// Created on the first GetHttpClient call and reused afterwards, so its message handler
        /// and default headers are shared by every request this instance sends.
        /// </summary>
        private HttpClient _client;

        public ApiClient(
            IJsonSerializer jsonSerializer,
            IHttpMessageHandlerFactory httpMessageHandlerFactory,
            IConnectivityService connectivityService,
            IEventTrackingManager eventTrackingManager,
            ISecureStorage secureStorage,
            IPlatformService platformService)
        {
            _jsonSerializer = jsonSerializer;
            _httpMessageHandlerFactory = httpMessageHandlerFactory;
            _connectivityService = connectivityService;
            _eventTrackingManager = eventTrackingManager;
            _secureStorage = secureStorage;
            _platformService = platformService;
        }

        public async Task<TResult> GetAsync<TResult>(string requestUri, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // When the caller passes a dictionary, it is used directly rather than copied. The
            // caller's own dictionary therefore receives the Cache-Control entry here and the
            // client headers later in SendAsync.
            IDictionary<string, string> requestHeaders = headers ?? new Dictionary<string, string>();
            requestHeaders[CacheControlHeaderKey] = CacheControlNoCacheHeaderValue;
            return await SendAsync<TResult>(HttpMethod.Get, requestUri, null, requestHeaders, true, true, cancellationToken, logApiExceptionInClient: true);
        }

        public async Task<TResult> PostAsync<TResult>(string requestUri, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            return await SendAsync<TResult>(HttpMethod.Post, requestUri, null, headers, true, true, cancellationToken, logApiExceptionInClient: true).ConfigureAwait(false);
        }

        public async Task PostJsonAsync(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // CreateJsonContent returns null for null content; a using block accepts null, and
            // SendAsync then sends the request without a body.
            using (HttpContent httpContent = CreateJsonContent(content))
            {
                await SendAsync(HttpMethod.Post, requestUri, httpContent, headers, true, cancellationToken).ConfigureAwait(false);
            }
        }

        public async Task<TResult> PostJsonAsync<TResult>(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            using (HttpContent httpContent = CreateJsonContent(content))
            {
                return await SendAsync<TResult>(HttpMethod.Post, requestUri, httpContent, headers, true, true, cancellationToken, logApiExceptionInClient: true).ConfigureAwait(false);
            }
        }

        public async Task<ResponseWithHeaders<TResult>> PostSignedJsonAsync<TResult>(string privateKey, string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            using (HttpContent httpContent = CreateJsonContent(content))
            {
                // The signature is calculated with the given private key over Newtonsoft's JSON
                // text of content. SendSignedAsync then places it in the X-Signature header.
                string signature = DigitalSignatureHelper.CalculateDigitalSignature(JsonConvert.SerializeObject(content), privateKey);
                return await SendSignedAsync<TResult>(HttpMethod.Post, requestUri, httpContent, headers, true, true, signature, cancellationToken, logApiExceptionInClient: true).ConfigureAwait(false);
            }
        }

        public async Task<TResult> PostFormAsync<TResult>(string requestUri, IDictionary<string, string> form, IDictionary<string, string> headers, CancellationToken cancellationToken, bool logApiExceptionInClient = true)
        {
            using (var content = new FormUrlEncodedContent(form))
            {
                content.Headers.ContentType = new MediaTypeHeaderValue(FormUrlEncodedMediaFormat);
                // This overload lets the caller turn off error logging through
                // logApiExceptionInClient; the JSON helpers always pass true.
                return await SendAsync<TResult>(HttpMethod.Post, requestUri, content, headers, false, true, cancellationToken, logApiExceptionInClient).ConfigureAwait(false);
            }
        }

        public async Task PutJsonAsync(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            using (HttpContent httpContent = CreateJsonContent(content))
            {
                await SendAsync(HttpMethod.Put, requestUri, httpContent, headers, true, cancellationToken).ConfigureAwait(false);
            }
        }

        public async Task<T> PutJsonAsync<T>(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            using (HttpContent httpContent = CreateJsonContent(content))
            {
                return await SendAsync<T>(HttpMethod.Put, requestUri, httpContent, headers, true, true, cancellationToken, logApiExceptionInClient: true).ConfigureAwait(false);
            }
        }

        public async Task<T> PatchJsonAsync<T>(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            using (HttpContent httpContent = CreateJsonContent(content))
            {
                return await SendAsync<T>(new HttpMethod("PATCH"), requestUri, httpContent, headers, true, true, cancellationToken, logApiExceptionInClient: true).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Builds none of the language or client headers that SendAsync adds, and uses the
        /// cancellation token only for the connectivity check, not for the download itself.
        /// </summary>
        public async Task<string> GetStringAsync(string requestUri, CancellationToken cancellationToken)
        {
            if (!await _connectivityService.HasInternetConnectionAsync(cancellationToken))
            {
                throw new OfflineException();
            }

            try
            {
                return await GetHttpClient().GetStringAsync(new Uri(requestUri)).ConfigureAwait(false);
            }
            catch (TaskCanceledException)
            {
                throw new TaskCanceledByUserException();
            }
            catch (OperationCanceledException)
            {
                // Any other OperationCanceledException is recorded as a new TimeoutException, but
                // the original exception is rethrown unchanged.
                LogApiException(new TimeoutException(), requestUri, null, null, HttpMethod.Get);
                throw;
            }
            catch (TaskCanceledByUserException)
            {
                throw;
            }
            catch (TimeoutException toe)
            {
                LogApiException(toe, requestUri, null, null, HttpMethod.Get);
                throw;
            }
            catch (Exception exc)
            {
                LogApiException(exc, requestUri, null, null, HttpMethod.Get);
                // Every remaining failure is logged and then wrapped in ApiException, keeping the
                // original exception as the inner exception.
                throw new BelteZo.Base.Services.ErrorManagement.Exceptions.ApiException(exc.Message, exc);
            }
        }

        /// <summary>
        /// The content passed in is not disposed here; the caller keeps ownership of it.
        /// </summary>
        public async Task PostFormAsync(string requestUri, HttpContent content, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            await SendAsync(HttpMethod.Post, requestUri, content, headers, true, cancellationToken).ConfigureAwait(false);
        }

        public async Task PostAsync(string requestUri, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            await SendAsync(HttpMethod.Post, requestUri, null, headers, true, cancellationToken).ConfigureAwait(false);
        }

        public async Task DeleteAsync(string requestUri, string content, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // Null, empty or whitespace content produces no body. Since deserialize is false, a
            // successful response only yields true, which is discarded.
            using (HttpContent httpContent = CreateStringContent(content))
            {
                await SendAsync<bool>(HttpMethod.Delete, requestUri, httpContent, headers, true, false, cancellationToken, logApiExceptionInClient: true).ConfigureAwait(false);
            }
        }

        public Task SendAsync(HttpMethod method, string requestUri, HttpContent content, IDictionary<string, string> headers, bool isAuthenticated, CancellationToken cancellationToken)
        {
            // Routes through SendAsync<bool> with deserialize off, so the response body is never
            // read on success.
            return SendAsync<bool>(method, requestUri, content, headers, isAuthenticated, deserialize: false, cancellationToken, logApiExceptionInClient: true);
        }

        public async Task<TResult> SendAsync<TResult>(HttpMethod method, string requestUri, HttpContent content, IDictionary<string, string> headers, bool isAuthenticated, bool deserialize, CancellationToken cancellationToken, bool logApiExceptionInClient = true)
        {
            // Connectivity is checked before any header or storage work, so being offline fails
            // fast with OfflineException.
            if (!await _connectivityService.HasInternetConnectionAsync(cancellationToken))
            {
                throw new OfflineException();
            }

            IDictionary<string, string> requestHeaders = headers ?? new Dictionary<string, string>();
            // The culture comes from the Language stored under "AppLanguage"; when nothing is
            // stored, the language header value is null.
            Language language = await _secureStorage.GetAsync<Language>("AppLanguage").ConfigureAwait(false);
            // Indexer assignment overwrites any value the caller supplied under the same
            // configured key.
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:Language"]] = language?.Culture;
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Root"]] = BelteZo.Api.ApiConfigurationManager.Settings["Headers:Values:SourceClient"];
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Version"]] = BelteZo.Base.Services.Essentials.VersionTracking.GetCurrentVersionFull();
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Os"]] = Globals.DevicePlatform.ToString();
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:OsVersion"]] = _platformService.GetDeviceOsVersion();
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Device:Manufacturer"]] = StringsHelpers.GetValidHttpHeaderValue(DeviceInfo.Manufacturer);
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Device:Model"]] = StringsHelpers.GetValidHttpHeaderValue(DeviceInfo.Model);
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Device:Name"]] = StringsHelpers.GetValidHttpHeaderValue(DeviceInfo.Name);
            requestHeaders["Connection"] = "Keep-Alive";

            HttpResponseMessage response = null;

            try
            {
                using (var request = new HttpRequestMessage(method, requestUri))
                {
                    if (content != null)
                    {
                        request.Content = content;
                    }

                    // Clearing affects only this request's headers; the gzip Accept-Encoding on
                    // the client's default headers is still sent.
                    request.Headers.Clear();

                    if (requestHeaders.Any())
                    {
                        foreach ((string key, string value) in requestHeaders)
                        {
                            // A key that HttpRequestHeaders rejects throws here and reaches the
                            // general catch while response is still null, so it surfaces as a
                            // plain ApiException.
                            request.Headers.Add(key, value);
                        }
                    }

                    // ResponseHeadersRead returns as soon as the headers arrive, so the body is
                    // still unread when HandleSuccessStatusCodeAsync or the error path consumes
                    // it.
                    response = await GetHttpClient().SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);

                    if (response == null)
                    {
                        throw new BelteZo.Base.Services.ErrorManagement.Exceptions.ApiException("NULL response from backend");
                    }

                    if (response.IsSuccessStatusCode)
                    {
                        // The return awaits inside the try block, so the finally block disposes
                        // the response only after the body has been fully read.
                        return await HandleSuccessStatusCodeAsync<TResult>(response, deserialize).ConfigureAwait(false);
                    }

                    // For a failed status, the body text becomes the exception message. For
                    // example, a 404 with an empty body gives the message "NotFound", and the
                    // general catch turns it into an ApiException with StatusCode NotFound.
                    string responseString = string.Empty;

                    if (response.Content != null)
                    {
                        responseString = await response.Content.ReadAsStringAsync();
                    }

                    if (string.IsNullOrWhiteSpace(responseString))
                    {
                        responseString = response.StatusCode.ToString();
                    }

                    // HttpRequestException matches none of the earlier catches, so it reaches the
                    // general catch, where the status code is mapped.
                    throw new HttpRequestException(responseString);
                }
            }
            catch (TaskCanceledException)
            {
                // This includes cancellations triggered through cancellationToken; none of them is
                // logged.
                throw new TaskCanceledByUserException();
            }
            catch (OperationCanceledException)
            {
                // An OperationCanceledException that is not a TaskCanceledException is rethrown
                // without logging.
                throw;
            }
            catch (TaskCanceledByUserException)
            {
                throw;
            }
            catch (TimeoutException toe)
            {
                if (logApiExceptionInClient)
                {
                    LogApiException(toe, requestUri, requestHeaders, content, method, response);
                }

                throw;
            }
            catch (BelteZo.Base.Services.ErrorManagement.Exceptions.ApiException apiException)
            {
                if (logApiExceptionInClient)
                {
                    // ApiExceptions thrown inside the try block, such as the null-response case,
                    // are logged and rethrown without being wrapped again.
                    LogApiException(apiException, requestUri, requestHeaders, content, method, response);
                }

                throw;
            }
            catch (Exception exc)
            {
                if (logApiExceptionInClient)
                {
                    LogApiException(exc, requestUri, requestHeaders, content, method, response);
                }

                // No response means the failure happened before any status arrived, for example
                // while adding headers or sending, so there is no status code to attach.
                if (response == null)
                {
                    throw new BelteZo.Base.Services.ErrorManagement.Exceptions.ApiException(exc.Message, exc);
                }

                // For example, a 401 becomes UnauthorizedException, a 500 becomes
                // InternalServerErrorException, and a 409 becomes an ApiException carrying
                // StatusCode Conflict.
                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        throw new UnauthorizedException(exc);
                    case HttpStatusCode.InternalServerError:
                        throw new InternalServerErrorException(exc);
                    default:
                        throw new BelteZo.Base.Services.ErrorManagement.Exceptions.ApiException(exc.Message, exc)
                        {
                            StatusCode = response.StatusCode,
                        };
                }
            }
            finally
            {
                // The response is disposed on every exit path, including after a successful
                // return.
                response?.Dispose();
            }
        }

        /// <summary>
        /// Follows the same steps as SendAsync&lt;TResult&gt; but adds the X-Signature header, and
        /// on success returns the response headers and a JSON text alongside the result.
        /// </summary>
        public async Task<ResponseWithHeaders<TResult>> SendSignedAsync<TResult>(HttpMethod method, string requestUri, HttpContent content, IDictionary<string, string> headers, bool isAuthenticated, bool deserialize, string signature, CancellationToken cancellationToken, bool logApiExceptionInClient = true)
        {
            if (!await _connectivityService.HasInternetConnectionAsync(cancellationToken))
            {
                throw new OfflineException();
            }

            IDictionary<string, string> requestHeaders = headers ?? new Dictionary<string, string>();
            Language language = await _secureStorage.GetAsync<Language>("AppLanguage").ConfigureAwait(false);
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:Language"]] = language?.Culture;
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Root"]] = BelteZo.Api.ApiConfigurationManager.Settings["Headers:Values:SourceClient"];
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Version"]] = BelteZo.Base.Services.Essentials.VersionTracking.GetCurrentVersionFull();
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Os"]] = Globals.DevicePlatform.ToString();
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:OsVersion"]] = _platformService.GetDeviceOsVersion();
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Device:Manufacturer"]] = StringsHelpers.GetValidHttpHeaderValue(DeviceInfo.Manufacturer);
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Device:Model"]] = StringsHelpers.GetValidHttpHeaderValue(DeviceInfo.Model);
            requestHeaders[BelteZo.Api.ApiConfigurationManager.Settings["Headers:Keys:SourceClient:Device:Name"]] = StringsHelpers.GetValidHttpHeaderValue(DeviceInfo.Name);
            requestHeaders["Connection"] = "Keep-Alive";
            // Overwrites any X-Signature value the caller supplied.
            requestHeaders["X-Signature"] = signature;

            HttpResponseMessage response = null;

            try
            {
                using (var request = new HttpRequestMessage(method, requestUri))
                {
                    if (content != null)
                    {
                        request.Content = content;
                    }

                    request.Headers.Clear();

                    if (requestHeaders.Any())
                    {
                        foreach ((string key, string value) in requestHeaders)
                        {
                            request.Headers.Add(key, value);
                        }
                    }

                    response = await GetHttpClient().SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);

                    if (response == null)
                    {
                        throw new BelteZo.Base.Services.ErrorManagement.Exceptions.ApiException("NULL response from backend");
                    }

                    if (response.IsSuccessStatusCode)
                    {
                        TResult successResult = await HandleSuccessStatusCodeAsync<TResult>(response, deserialize).ConfigureAwait(false);
                        string jsonData = string.Empty;
                        // Bool and string results use their own text. For example, a bool result
                        // parsed from the body "true" gives JsonData "True". A null string, or a
                        // 204 that produces a null result, fails the pattern and takes the other
                        // branch.
                        if (successResult is bool or string)
                        {
                            jsonData = successResult.ToString();
                        }
                        else
                        {
                            // For other result types, JsonData is whatever _jsonSerializer reads
                            // from the response content.
                            jsonData = await _jsonSerializer.GetJsonStringAsync(response?.Content);
                        }
                        // Headers holds the response's header collection, which is referenced
                        // rather than copied before the finally block disposes the response.
                        return new ResponseWithHeaders<TResult>() {TResult = successResult, Headers = response?.Headers, JsonData = jsonData };
                    }

                    string responseString = string.Empty;

                    if (response.Content != null)
                    {
                        responseString = await response.Content.ReadAsStringAsync();
                    }

                    if (string.IsNullOrWhiteSpace(responseString))
                    {
                        responseString = response.StatusCode.ToString();
                    }

                    throw new HttpRequestException(responseString);
                }
            }
            catch (TaskCanceledException)
            {
                throw new TaskCanceledByUserException();
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (TaskCanceledByUserException)
            {
                throw;
            }
            catch (TimeoutException toe)
            {
                if (logApiExceptionInClient)
                {
                    LogApiException(toe, requestUri, requestHeaders, content, method, response);
                }

                throw;
            }
            catch (BelteZo.Base.Services.ErrorManagement.Exceptions.ApiException apiException)
            {
                if (logApiExceptionInClient)
                {
                    LogApiException(apiException, requestUri, requestHeaders, content, method, response);
                }

                throw;
            }
            catch (Exception exc)
            {
                if (logApiExceptionInClient)
                {
                    LogApiException(exc, requestUri, requestHeaders, content, method, response);
                }

                if (response == null)
                {
                    throw new BelteZo.Base.Services.ErrorManagement.Exceptions.ApiException(exc.Message, exc);
                }

                switch (response.StatusCode)
                {
                    case HttpStatusCode.Unauthorized:
                        throw new UnauthorizedException(exc);
                    case HttpStatusCode.InternalServerError:
                        throw new InternalServerErrorException(exc);
                    default:
                        throw new BelteZo.Base.Services.ErrorManagement.Exceptions.ApiException(exc.Message, exc)
                        {
                            StatusCode = response.StatusCode,
                        };
                }
            }
            finally
            {
                response?.Dispose();
            }
        }

        /// <summary>
        /// Serializes into a MemoryStream that the returned StreamContent owns; disposing the
        /// content disposes the stream, which is why the analyzer warning is suppressed.
        /// </summary>
        private HttpContent CreateJsonContent(object content)
        {
            if (content == null)
            {
                return null;
            }

            var stream = new MemoryStream();

            _jsonSerializer.Serialize(content, stream);
#pragma warning disable IDE0067 // Dispose objects before losing scope
            // Serializing leaves the stream position at the end, so without rewinding,
            // StreamContent would send an empty body.
            _ = stream.Seek(0, SeekOrigin.Begin);
#pragma warning restore IDE0067 // Dispose objects before losing scope

            return new StreamContent(stream)
            {
                Headers =
                {
                    ContentType = new MediaTypeHeaderValue(JsonMediaFormat)
                }
            };
        }

        /// <summary>
        /// Unlike CreateJsonContent, the text is sent as given, UTF-8 encoded and labelled
        /// application/json; null, empty or whitespace text produces no content.
        /// </summary>
        private static HttpContent CreateStringContent(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }

            return new StringContent(content, Encoding.UTF8, JsonMediaFormat);
        }

        private HttpClient GetHttpClient()
        {
            if (_client == null)
            {
                _client = new HttpClient(_httpMessageHandlerFactory.GetOrCreate());
                // Every request advertises gzip; whether the response is decompressed depends on
                // the handler returned by the factory.
                _client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
            }

            return _client;
        }

        private async Task<TResult> HandleSuccessStatusCodeAsync<TResult>(HttpResponseMessage response, bool deserialize)
        {
            // In case the response is succesful but no content (ie: status code 204).
            if (response.StatusCode == HttpStatusCode.NoContent)
            {
                // 204 responses give default, which is false for bool and null for string and
                // class types, before any body is read.
                return default(TResult);
            }

            if (typeof(TResult) == typeof(bool))
            {
                // With deserialize off, any successful non-204 response counts as true. With it
                // on, bool.TryParse ignores case and surrounding whitespace, so "TRUE" gives true,
                // while a body such as "1" gives false.
                if (!deserialize)
                {
                    // Convert.ChangeType and the cast through object are needed because a bool
                    // cannot be cast directly to an open generic TResult.
                    return (TResult)Convert.ChangeType(true, typeof(TResult));
                }

                string boolStr = await response.Content.ReadAsStringAsync();
                if (bool.TryParse(boolStr, out bool parsedBool))
                {
                    return (TResult)Convert.ChangeType(parsedBool, typeof(TResult));
                }

                return (TResult)Convert.ChangeType(false, typeof(TResult));
            }

            if (typeof(TResult) == typeof(string))
            {
                // String results always receive the raw body text, whatever the deserialize flag
                // says.
                var textContent = await response.Content.ReadAsStringAsync();
                return (TResult)Convert.ChangeType(textContent, typeof(TResult));
            }

            // Any other type is deserialized from the content only when deserialize is set;
            // otherwise the result is default.
            return deserialize ? await _jsonSerializer.DeserializeHttpContentAsync<TResult>(response.Content) : default;
        }

        /// <summary>
        /// Collects the request details into a flat string map for event tracking. Each header is
        /// stored under a "header: " prefixed key.
        /// </summary>
        private void LogApiException(Exception ex, string url, IDictionary<string, string> headers, object content, HttpMethod httpMethod, HttpResponseMessage response = null)
        {
            var props = new Dictionary<string, string>
            {
                ["uri"] = url,
                ["method"] = httpMethod?.ToString(),
                ["message"] = ex?.Message,
                ["content"] = _jsonSerializer.Serialize(content),
                ["status_code"] = response?.StatusCode.ToString()
            };

            if (headers.Any())
            {
                foreach ((string key, string value) in headers)
                {
                    if (!string.IsNullOrWhiteSpace(key))
                    {
                        string newKey = $"header: {key}";
                        // The Authorization header value is replaced with "***", matched
                        // case-insensitively, so tokens never reach the tracked event; headers
                        // with blank keys are skipped.
                        props[newKey] = string.Equals(key, "Authorization", StringComparison.OrdinalIgnoreCase) ? "***" : value;
                    }
                }
            }

            // The returned task is not awaited, so logging does not delay the rethrow in the
            // calling catch block.
            _eventTrackingManager.ErrorAsync(ex, props).FireAndForgetSafeAsync();
        }
    }
}
