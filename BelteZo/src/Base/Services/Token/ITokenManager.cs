using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Base.Services.Token
{
    /// <summary>
    /// Source of access tokens for authenticated requests.
    /// </summary>
    public interface ITokenManager
    {
        /// <summary>
        /// Clears access token and refresh token.
        /// </summary>
        Task ClearAsync();
        /// <summary>
        /// Returns the current token; the implementation decides whether to reuse or refresh it.
        /// </summary>
        Task<Models.Api.Token> GetTokenAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Exchanges an authorization code together with its PKCE code verifier for a token.
        /// </summary>
        Task<Models.Api.Token> AuthenticateAsync(string code, string codeVerifier, CancellationToken cancellationToken);
        
        /// <summary>
        /// Get token from cache or fetches new token by acquiring client certificate based authentication
        /// </summary>
        /// <returns><see cref="Task"/></returns>
        Task<Models.Api.Token> GetBiometricsTokenAsync(CancellationToken cancellationToken);
    }
}
