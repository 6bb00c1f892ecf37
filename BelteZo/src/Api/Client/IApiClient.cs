using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Client
{
    /// <summary>
    /// Backend HTTP calls; relative request URIs are resolved by the implementation. Overloads
    /// without a result type send the request but return no deserialized content.
    /// </summary>
    public interface IApiClient
    {
        /// <summary>
        /// Sends a POST request with the provided form as content.
        /// </summary>
        /// <typeparam name="TResult">The type to deserialize the json content into.</typeparam>
        /// <param name="requestUri">The relative uri of the resource to send the request to.</param>
        /// <param name="form">The form to send as payload.</param>
        /// <param name="cancellationToken">The token to cancel an ongoing request.</param>
        /// <param name="logApiExceptionInClient">
        /// This flag is used to prevent an event from being fired twice. The depending service (e.g. ApiExceptionMapper) is registered by the platform and can log the exception to analytics.
        /// Set this to false in case you don't want to log the ApiException. { default: true }
        /// </param>
        Task<TResult> PostFormAsync<TResult>(
            string requestUri,
            IDictionary<string, string> form,
            IDictionary<string, string> headers,
            CancellationToken cancellationToken,
            bool logApiExceptionInClient = true);

        /// <summary>
        /// Sends content serialized as JSON and deserializes the JSON response into TResult.
        /// </summary>
        Task<TResult> PostJsonAsync<TResult>(
            string requestUri,
            object content,
            IDictionary<string, string> headers,
            CancellationToken cancellationToken);

        /// <summary>
        /// Unlike the other calls, this one also returns response headers with the result, and
        /// takes a private key for signing the JSON request.
        /// </summary>
        Task<Models.ResponseWithHeaders<TResult>> PostSignedJsonAsync<TResult>(
            string privateKey,
            string requestUri,
            object content,
            IDictionary<string, string> headers,
            CancellationToken cancellationToken);

        /// <summary>
        /// POST with no body; only the headers and the URI carry data.
        /// </summary>
        Task<TResult> PostAsync<TResult>(
            string requestUri,
            IDictionary<string, string> headers,
            CancellationToken cancellationToken);
        
        Task<TResult> GetAsync<TResult>(
            string requestUri,
            IDictionary<string, string> headers,
            CancellationToken cancellationToken);

        /// <summary>
        /// Returns the raw response body as a string, with no deserialization and no custom
        /// headers.
        /// </summary>
        Task<string> GetStringAsync(string requestUri, CancellationToken cancellationToken);

        /// <summary>
        /// Takes ready-made HttpContent, so the caller builds and encodes the form itself.
        /// </summary>
        Task PostFormAsync(string requestUri, HttpContent content, IDictionary<string, string> headers, CancellationToken cancellationToken);

        Task PostAsync(string requestUri, IDictionary<string, string> headers, CancellationToken cancellationToken);

        Task PostJsonAsync(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken);

        Task PutJsonAsync(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken);

        Task<T> PutJsonAsync<T>(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken);

        /// <summary>
        /// DELETE still carries a string body here, so the content parameter is sent, not ignored
        /// by the contract.
        /// </summary>
        Task DeleteAsync(string requestUri, string content, IDictionary<string, string> headers, CancellationToken cancellationToken);

        Task<TResult> PatchJsonAsync<TResult>(string requestUri, object content, IDictionary<string, string> headers, CancellationToken cancellationToken);
        
        /// <summary>
        /// Untyped form of the generic SendAsync below, for when no response body needs reading.
        /// </summary>
        Task SendAsync(
            HttpMethod method,
            string requestUri,
            HttpContent content,
            IDictionary<string, string> headers,
            bool isAuthenticated,
            CancellationToken cancellationToken);

        /// <summary>
        /// Sends a request with the provided content.
        /// </summary>
        /// <typeparam name="TResult">The type to deserialize the json content into.</typeparam>
        /// <param name="method">The http method.</param>
        /// <param name="requestUri">The relative uri of the resource to send the request to.</param>
        /// <param name="content">The content to send as payload.</param>
        /// <param name="headers">Optional headers to add to the request.</param>
        /// <param name="isAuthenticated">Whether to use the current token to authenticate the request.</param>
        /// <param name="isResponseExpected">Whether a response content is expected.</param>
        /// <param name="cancellationToken">The token to cancel an ongoing request.</param>
        /// <param name="logApiExceptionInClient">
        /// This flag is used to prevent an event from being fired twice. The depending service (e.g. ApiExceptionMapper) is registered by the platform and can log the exception to analytics.
        /// Set this to false in case you don't want to log the ApiException. { default: true }
        /// </param>
        Task<TResult> SendAsync<TResult>(
            HttpMethod method,
            string requestUri,
            HttpContent content,
            IDictionary<string, string> headers,
            bool isAuthenticated,
            bool isResponseExpected,
            CancellationToken cancellationToken,
            bool logApiExceptionInClient = true);
    }
}
