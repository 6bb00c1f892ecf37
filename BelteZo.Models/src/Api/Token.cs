/*
 * Authentication token data: access and refresh tokens, token type, ExpiresIn, username,
 * environment, and expiry dates for both tokens held as strings.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class Token
    {
        public string Id { get; set; }
        public string AccessToken { get; set; }
        public string TokenType { get; set; }
        public int ExpiresIn { get; set; }
        public string RefreshToken { get; set; }
        public string Username { get; set; }
        public string AccessTokenExpirationDate { get; set; }
        public string RefreshTokenExpirationDate { get; set; }
        public string Environment { get; set; }
    }
}
