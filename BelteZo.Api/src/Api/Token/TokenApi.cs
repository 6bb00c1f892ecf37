/*
 * Calls the identity provider's token endpoints directly through IApiClient.PostFormAsync, not
 * through ApiBase. Authorization-code exchange and refresh post to the same configured GetToken
 * URL, differing only in grant type, header value and form fields. Both pass the response through
 * AssertTokenIsValid before returning it. Revocation posts to a separate RevokeToken URL and
 * ignores the response. Every field name, header name and constant value is read from
 * EdcConfigurationManager, and on failure LogException records the URL, headers and masked form
 * field names before the exception leaves the class.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Utilities;
using BelteZo.Core.ErrorManagement;

namespace BelteZo.Api.Api.Token
{
    /// <summary>
    /// Calls the identity provider's token endpoint to exchange an authorization code, refresh a
    /// token or revoke one. Every failure surfaces as VeltalixConnectTokenException after being
    /// logged.
    /// </summary>
    public sealed class TokenApi : ITokenApi
    {
        private readonly IApiClient _apiClient;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly IEventTrackingManager _eventTrackingManager;

        public TokenApi(IApiClient apiClient, IJsonSerializer jsonSerializer, IEventTrackingManager eventTrackingManager)
        {
            _apiClient = apiClient;
            _jsonSerializer = jsonSerializer;
            _eventTrackingManager = eventTrackingManager;
        }

        public async Task<TokenDto> AuthenticateAsync(string code, string codeVerifier, CancellationToken cancellationToken)
        {
            // The ApiKind header is set to the Token value here and to the RefreshToken value in
            // RefreshTokenAsync, which is the only header difference between the two calls.
            var headers = new Dictionary<string, string>
            {
                [EdcConfigurationManager.Settings["Headers:Keys:ApiKind"]] = EdcConfigurationManager.Settings["Headers:Values:Token"]
            };

            // These are PKCE-style authorization-code grant fields. The redirect URI sent is the
            // configured success redirect, and the client ID comes from the Environment section
            // rather than from Settings.
            var formData = new Dictionary<string, string>
            {
                [EdcConfigurationManager.Settings["FormData:Keys:GrantType"]] = EdcConfigurationManager.Settings["FormData:Values:AuthorizationCode"],
                [EdcConfigurationManager.Settings["FormData:Keys:RedirectUri"]] = EdcConfigurationManager.Settings["Redirect:Success"],
                [EdcConfigurationManager.Settings["FormData:Keys:Code"]] = code,
                [EdcConfigurationManager.Settings["FormData:Keys:CodeVerifier"]] = codeVerifier,
                [EdcConfigurationManager.Settings["FormData:Keys:ClientId"]] = EdcConfigurationManager.Environment["ClientId"]
            };
            
            string retrieveTokenUrl = EdcConfigurationManager.Environment["GetToken"];
            // Declared outside the try so the catch can pass whatever was deserialized to the log,
            // or null if the POST itself failed.
            TokenDto tokenDto = null;

            // Any failure, including a response rejected by AssertTokenIsValid, is wrapped so
            // callers only have to catch VeltalixConnectTokenException.
            try
            {
                tokenDto = await _apiClient.PostFormAsync<TokenDto>(retrieveTokenUrl, formData, headers, cancellationToken).ConfigureAwait(false);
                AssertTokenIsValid(tokenDto);

                return tokenDto;
            }
            catch (Exception ex)
            {
                var tokenException = new VeltalixConnectTokenException(ex.Message, ex);
                LogException(tokenDto, tokenException, retrieveTokenUrl, headers, formData);
                throw tokenException;
            }
        }

        public async Task<TokenDto> RefreshTokenAsync(string refreshToken, CancellationToken cancellationToken)
        {
            var headers = new Dictionary<string, string>
            {
                [EdcConfigurationManager.Settings["Headers:Keys:ApiKind"]] = EdcConfigurationManager.Settings["Headers:Values:RefreshToken"]
            };

            var formData = new Dictionary<string, string>
            {
                [EdcConfigurationManager.Settings["FormData:Keys:RefreshToken"]] = refreshToken,
                [EdcConfigurationManager.Settings["FormData:Keys:GrantType"]] = EdcConfigurationManager.Settings["FormData:Values:RefreshToken"],
                [EdcConfigurationManager.Settings["FormData:Keys:ClientId"]] = EdcConfigurationManager.Environment["ClientId"]
            };

            string refreshTokenUrl = EdcConfigurationManager.Environment["GetToken"];
            TokenDto tokenDto = null;

            try
            {
                tokenDto = await _apiClient.PostFormAsync<TokenDto>(refreshTokenUrl, formData, headers, cancellationToken).ConfigureAwait(false);
                AssertTokenIsValid(tokenDto);

                return tokenDto;
            }
            catch (VeltalixConnectTokenException ex)
            {
                LogException(tokenDto, ex, refreshTokenUrl, headers, formData);
                throw;
            }
            catch (Exception ex)
            {
                var tokenException = new VeltalixConnectTokenException(ex.Message, ex);
                LogException(tokenDto, tokenException, refreshTokenUrl, headers, formData);
                throw tokenException;
            }
        }

        public async Task RevokeTokenAsync(string accessToken, CancellationToken cancellationToken)
        {
            // A null, empty or whitespace token ends the call with no request and no log entry.
            if (string.IsNullOrWhiteSpace(accessToken))
            {
                return;
            }

            // Revocation sends a TokenTypeHint header set to the AccessToken value, in place of
            // the ApiKind header used by the other two calls.
            var headers = new Dictionary<string, string>
            {
                [EdcConfigurationManager.Settings["Headers:Keys:TokenTypeHint"]] = EdcConfigurationManager.Settings["Headers:Values:AccessToken"]
            };

            var formData = new Dictionary<string, string>
            {
                [EdcConfigurationManager.Settings["FormData:Keys:Token"]] = accessToken,
                [EdcConfigurationManager.Settings["FormData:Keys:ClientId"]] = EdcConfigurationManager.Environment["ClientId"]
            };

            string revokeTokenUrl = EdcConfigurationManager.Environment["RevokeToken"];

            try
            {
                // The body is read as object and discarded, so only an exception from the client
                // marks the revoke as failed.
                await _apiClient.PostFormAsync<object>(revokeTokenUrl, formData, headers, cancellationToken).ConfigureAwait(false);
            }
            catch (VeltalixConnectTokenException ex)
            {
                // No TokenDto exists for a revoke, so both logged token properties, Id and
                // ExpiresIn, are null.
                LogException(null, ex, revokeTokenUrl, headers, formData);
                throw;
            }
            catch (Exception ex)
            {
                var tokenException = new VeltalixConnectTokenException(ex.Message, ex);
                LogException(null, tokenException, revokeTokenUrl, headers, formData);
                throw tokenException;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: a missing DTO, then a blank Id,
        /// AccessToken or RefreshToken, then a non-positive lifetime. For example, a response
        /// lacking both Id and AccessToken reports only "NULL Token Id".
        /// </summary>
        private void AssertTokenIsValid(TokenDto tokenDto)
        {
            if (tokenDto == null)
            {
                throw new VeltalixConnectTokenException("NULL Token");
            }

            if (string.IsNullOrWhiteSpace(tokenDto.Id))
            {
                throw new VeltalixConnectTokenException("NULL Token Id");
            }

            if (string.IsNullOrWhiteSpace(tokenDto.AccessToken))
            {
                throw new VeltalixConnectTokenException("NULL AccessToken");
            }

            if (string.IsNullOrWhiteSpace(tokenDto?.RefreshToken))
            {
                throw new VeltalixConnectTokenException("NULL RefreshToken");
            }

            // A missing ExpiresIn becomes 0 and fails the same check as an explicit zero. A null
            // value gives "Invalid Token ExpiresIn [0]", while -60 gives "Invalid Token ExpiresIn
            // [-60]".
            var expiresIn = tokenDto?.ExpiresIn ?? 0;
            if (expiresIn <= 0)
            {
                throw new VeltalixConnectTokenException($"Invalid Token ExpiresIn [{expiresIn}]");
            }
        }

        /// <summary>
        /// Builds one error event per failure. Only the token's Id and ExpiresIn are serialized, so
        /// the access and refresh token strings are not written to the event from here.
        /// </summary>
        private void LogException(TokenDto token, VeltalixConnectTokenException ex, string url, IDictionary<string, string> headers, IDictionary<string, string> formData)
        {
            var eventProperties = new Dictionary<string, string>
            {
                [@"uri"] = url,
                [@"token"] = _jsonSerializer.Serialize(new { Id = token?.Id, ExpiresIn = token?.ExpiresIn })
            };

            // Header values are logged verbatim under "header:" plus the header name, and entries
            // with a blank key are skipped.
            if (EnumerableHelpers.Any(headers))
            {
                foreach (var (key, value) in headers)
                {
                    if (!string.IsNullOrWhiteSpace(key))
                    {
                        eventProperties[$@"header:{key}"] = value;
                    }
                }
            }

            if (EnumerableHelpers.Any(formData))
            {
                // Form values are replaced by "***" because they carry the code, code verifier,
                // refresh token or access token. Only the field names are recorded.
                foreach (var (key, _) in formData)
                {
                    if (!string.IsNullOrWhiteSpace(key))
                    {
                        eventProperties[$@"formData:{key}"] = "***";
                    }
                }
            }

            // LogException does not await the tracking call, so the throw that follows it in each
            // caller runs without waiting for the event to be sent.
            _eventTrackingManager
                .ErrorAsync(ex, eventProperties)
                .FireAndForgetSafeAsync();
        }
    }
}
