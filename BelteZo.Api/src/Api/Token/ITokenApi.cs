/*
 * Exchanges a code and code verifier for a token, refreshes a token from a refresh token, and
 * revokes a token.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;

namespace BelteZo.Api.Api.Token
{
    public interface ITokenApi
    {
        Task<TokenDto> AuthenticateAsync(string code, string codeVerifier, CancellationToken cancellationToken);
        Task<TokenDto> RefreshTokenAsync(string refreshToken, CancellationToken cancellationToken);
        Task RevokeTokenAsync(string token, CancellationToken cancellationToken);
    }
}
