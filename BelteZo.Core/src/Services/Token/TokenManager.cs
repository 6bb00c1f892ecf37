/*
 * Supplies the access token for API calls from the token repository, refreshing it through the
 * token API when the access token has expired but the refresh token has not. GetTokenAsync treats
 * every unusable token as fatal: it ends the session through TerminateUserSessionAsync and throws
 * VeltalixConnectTokenException. TerminateUserSessionAsync clears stored credentials and navigates
 * to IntroductivePage. GetBiometricsTokenAsync makes the same checks but returns null instead of
 * ending the session. AuthenticateAsync stores the first token after a code exchange, and both
 * token getters read stored expiry dates through GetTokenExpirationDate.
 */
using BelteZo.Api.Adapters;
using BelteZo.Api.Api.Token;
using BelteZo.Api.Base;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Token;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.ErrorManagement;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Repository.Token;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.Token
{
    public sealed class TokenManager : ITokenManager
    {
        private readonly ITokenApi _tokenApi;
        private readonly ITokenRepository _tokenRepository;
        private readonly IEventTrackingManager _eventTrackingManager;
        private readonly ISecureStorage _secureStorage;
        private readonly INavigationService _navigationService;

        public TokenManager(
            ITokenApi tokenApi,
            ITokenRepository tokenRepository,
            IEventTrackingManager eventTrackingManager,
            ISecureStorage secureStorage,
            INavigationService navigationService)
        {
            _tokenApi = tokenApi;
            _tokenRepository = tokenRepository;
            _eventTrackingManager = eventTrackingManager;
            _secureStorage = secureStorage;
            _navigationService = navigationService;
        }

        public async Task<Models.Api.Token> GetTokenAsync(CancellationToken cancellationToken)
        {
            var tokenCache = await _tokenRepository.GetTokenAsync().ConfigureAwait(false);
            if (tokenCache is null)
            {
                var tokenCacheException = new VeltalixConnectTokenException("NULL token in cache");

                await LogExceptionAsync(tokenCacheException);
                
                // STOP FLOW AND REDIRECT TO LOGIN
                await TerminateUserSessionAsync(tokenCacheException, cancellationToken).ConfigureAwait(false);

                throw tokenCacheException;
            }

            // The stored environment must match Environments.Current under object.Equals; a token
            // saved for another environment ends the session even if it has not expired.
            if (!Equals(tokenCache.Environment, Environments.Current))
            {
                var tokenCacheException = new VeltalixConnectTokenException("Invalid token environment in cache");

                await LogExceptionAsync(tokenCacheException);

                // STOP FLOW AND REDIRECT TO LOGIN
                await TerminateUserSessionAsync(tokenCacheException, cancellationToken).ConfigureAwait(false);

                throw tokenCacheException;
            }

            var accessTokenExpirationDateTimeUtc = GetTokenExpirationDate(tokenCache.AccessTokenExpirationDate);
            // A still-valid access token is returned from the cache with no network call.
            if (accessTokenExpirationDateTimeUtc > DateTime.UtcNow)
            {
                return tokenCache;
            }

            var refreshTokenExpirationDateTimeUtc = GetTokenExpirationDate(tokenCache.RefreshTokenExpirationDate);
            // This point is reached only with an expired access token. An expired or unparseable
            // refresh date skips the refresh and ends the session below.
            if (refreshTokenExpirationDateTimeUtc > DateTime.UtcNow)
            {
                // The refresh call sits before the try, so an exception thrown by it reaches the
                // caller directly, with no logging and no end to the session.
                var tokenDto = await _tokenApi.RefreshTokenAsync(tokenCache.RefreshToken, cancellationToken).ConfigureAwait(false);
                try
                {
                    var newToken = new TokenAdapter().Adapt(tokenDto);
                    // The refreshed token replaces the stored one before it is returned, so the
                    // next call sees its new expiry dates.
                    await _tokenRepository.SetTokenAsync(newToken).ConfigureAwait(false);
                    return newToken;
                }
                catch (VeltalixConnectTokenException tokenCacheException)
                {
                    await LogExceptionAsync(tokenCacheException);

                    // STOP FLOW AND REDIRECT TO LOGIN
                    await TerminateUserSessionAsync(tokenCacheException, cancellationToken).ConfigureAwait(false);
                    throw;
                }
                catch (Exception ex)
                {
                    // STOP FLOW AND REDIRECT TO LOGIN
                    await TerminateUserSessionAsync(ex, cancellationToken).ConfigureAwait(false);

                    // Any other failure is wrapped so callers only need to handle
                    // VeltalixConnectTokenException.
                    throw new VeltalixConnectTokenException(ex);
                }
            }

            // Both dates are past at this point; this path ends the session and throws without
            // logging.
            var tokenRefreshException = new VeltalixConnectTokenException("EXPIRED RefreshToken in cache");

            // STOP FLOW AND REDIRECT TO LOGIN
            await TerminateUserSessionAsync(tokenRefreshException, cancellationToken).ConfigureAwait(false);

            throw tokenRefreshException;
        }

        public async Task<Models.Api.Token> AuthenticateAsync(string code, string codeVerifier, CancellationToken cancellationToken)
        {
            // The code exchange runs outside the try, so its exceptions propagate unchanged and
            // leave the stored token as it was.
            var tokenDto = await _tokenApi.AuthenticateAsync(code, codeVerifier, cancellationToken).ConfigureAwait(false);

            Models.Api.Token token = null;
            try
            {
                // On success the adapted token is stored and returned. If adapting or saving
                // fails, the stored token is written as null before the exception leaves.
                token = new TokenAdapter().Adapt(tokenDto);
                await _tokenRepository.SetTokenAsync(token).ConfigureAwait(false);
                return token;
            }
            catch (VeltalixConnectTokenException ex)
            {
                token = null;
                await LogExceptionAsync(ex).ConfigureAwait(false);
                await _tokenRepository.SetTokenAsync(token).ConfigureAwait(false);
                throw;
            }
            catch (Exception ex)
            {
                await LogExceptionAsync(ex).ConfigureAwait(false);
                await _tokenRepository.SetTokenAsync(null).ConfigureAwait(false);
                // Other exceptions are logged and wrapped, so callers of this part see only
                // VeltalixConnectTokenException.
                throw new VeltalixConnectTokenException(ex);
            }
        }

        public async Task ClearAsync()
        {
            await _tokenRepository.ClearAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Gets the Biometrics token
        /// </summary>
        public async Task<Models.Api.Token> GetBiometricsTokenAsync(CancellationToken cancellationToken)
        {
            var tokenCache = await _tokenRepository.GetTokenAsync().ConfigureAwait(false);
            // A missing token and a token without a username both return null, so neither is used
            // for biometrics.
            if (string.IsNullOrWhiteSpace(tokenCache?.Username))
            {
                return null;
            }

            // The environment is compared with EqualsCI here, whereas GetTokenAsync uses Equals.
            if (!tokenCache.Environment.EqualsCI(Environments.Current))
            {
                // Cannot use the old token
                return null;
            }

            var accessTokenExpirationDateTimeUtc = GetTokenExpirationDate(tokenCache.AccessTokenExpirationDate);
            if (accessTokenExpirationDateTimeUtc > DateTime.UtcNow)
            {
                // Access token is fine. We can use this token
                return tokenCache;
            }

            var refreshTokenExpirationDateTimeUtc = GetTokenExpirationDate(tokenCache.RefreshTokenExpirationDate);
            if (refreshTokenExpirationDateTimeUtc > DateTime.UtcNow)
            {
                // Access token expired but I can asked for a new one
                try
                {
                    // Refresh the Token
                    var tokenDto = await _tokenApi.RefreshTokenAsync(tokenCache.RefreshToken, cancellationToken).ConfigureAwait(false);
                    var newToken = new TokenAdapter().Adapt(tokenDto);
                    await _tokenRepository.SetTokenAsync(newToken).ConfigureAwait(false);
                    return newToken;
                }
                catch (Exception ex)
                {
                    // A failed refresh clears the stored token, so later calls find nothing and
                    // return null at the username check.
                    await ClearAsync().ConfigureAwait(false);
                    await LogExceptionAsync(ex);
                    return null;
                }
            }

            // With both tokens expired, null is returned, but unlike the refresh-failure path the
            // stored token is left in place.
            return null;
        }

        /// <summary>
        /// Parses a round-trip ("O") timestamp with RoundtripKind, so a trailing Z gives a UTC
        /// value. A null, empty or differently formatted string yields DateTime.MinValue, which is
        /// never later than DateTime.UtcNow, so callers treat it as expired.
        /// </summary>
        private DateTime GetTokenExpirationDate(string expirationDateString)
        {
            if (DateTime.TryParseExact(expirationDateString, "O", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var result))
            {
                return result;
            }

            return DateTime.MinValue;
        }

        private async Task LogExceptionAsync(Exception ex)
        {
            // The exception's runtime type name and its message go with the error event as extra
            // properties.
            var customErrorProperties = new Dictionary<string, string>
            {
                ["error_type"] = ex.GetType().ToString(),
                ["message"] = ex?.Message
            };

            await _eventTrackingManager.ErrorAsync(ex, customErrorProperties);
        }

        private async Task TerminateUserSessionAsync(Exception ex, CancellationToken cancellationToken)
        {
            // If we are not in the Login or Introductory View then clear the authentication and redirect to IntroductivePage View
            if (NavigationServiceParameters.CurrentNavigationKey != "Login" &&
                NavigationServiceParameters.CurrentNavigationKey != "IntroductivePage")
            {
                // Clears the token and then the UserId, UserProfile and CarouselCardSections
                // storage entries before navigating. NavigationLink.Root makes IntroductivePage
                // the navigation root.
                await ClearAsync();
                await _secureStorage.RemoveAsync("UserId");
                await _secureStorage.RemoveAsync("UserProfile");
                await _secureStorage.RemoveAsync("CarouselCardSections");
                await _navigationService.NavigateToAsync(
                      NavigationServiceParameters.CurrentNavigationKey,
                      "IntroductivePage",
                      NavigationLink.Root
                  );
            }
        }
    }
}
