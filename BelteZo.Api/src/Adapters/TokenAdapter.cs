/*
 * Converts a token response DTO into the Token model. It copies the token strings, reads the
 * username from the payload of the Id token, and stamps expiry times computed from the current UTC
 * clock in round-trip "O" format. The refresh expiry starts one day in the past and is then reset
 * by environment name, and environments not listed keep that past date. Username extraction runs
 * inside the object initializer, so any exception it throws aborts Adapt and no Token is returned.
 */
using System;
using System.Globalization;
using System.Text;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models.Api;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.ErrorManagement;
using Newtonsoft.Json;

namespace BelteZo.Api.Adapters
{
    public class TokenAdapter : AdapterBase<TokenDto, Token>
    {
        public override Token Adapt(TokenDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            var token = new Token
            {
                Id = dto.Id,
                AccessToken = dto.AccessToken,
                ExpiresIn = dto.ExpiresIn,
                RefreshToken = dto.RefreshToken,
                TokenType = dto.TokenType,
                Username = GetUsernameFromToken(dto.Id),
                AccessTokenExpirationDate = DateTime.UtcNow.AddSeconds((double)dto.ExpiresIn).ToString("O", CultureInfo.InvariantCulture),
                RefreshTokenExpirationDate = DateTime.UtcNow.AddDays(-1).ToString("O", CultureInfo.InvariantCulture),
                Environment = BelteZo.Base.Services.Helpers.Environments.Current,
            };

            // Example: with ExpiresIn 3600 the access expiry is one hour after now. In PROD or
            // STAGE the refresh expiry becomes now plus 120 days, and in UAT now plus 15 minutes.
            switch (token.Environment)
            {
                case "PROD":
                case "STAGE":
                    token.RefreshTokenExpirationDate = DateTime.UtcNow.AddDays(120).ToString("O", CultureInfo.InvariantCulture);
                    break;

                case "UAT":
                    token.RefreshTokenExpirationDate = DateTime.UtcNow.AddMinutes(15).ToString("O", CultureInfo.InvariantCulture);
                    break;
            }

            return token;
        }

        /// <summary>
        /// Throws VeltalixConnectTokenException whenever no non-blank username can be read.
        /// </summary>
        private string GetUsernameFromToken(string token)
        {
            // Reads the JWT payload, which is the second dot-separated segment, and does no
            // signature check.
            try
            {
                //
                // Get the username from the JWT token payload without signature validation
                //
                var tokenParts = token.Split('.');
                // Fewer than two segments means there is no payload, for example an id with no dot
                // at all.
                if (tokenParts.Length < 2)
                {
                    throw new VeltalixConnectTokenException("Cannot split token id => " + token);
                }

                var payload = tokenParts[1];

                // base64url decode
                var bytes = AuthHelpers.DecodeBase64Url(payload);
                var byteCount = bytes?.Length ?? 0;
                // A null or empty decode result is treated as an invalid payload.
                if (byteCount == 0)
                {
                    throw new VeltalixConnectTokenException("INVALID payload base64Url => " + (payload ?? string.Empty) + " => tokenId => " + token);
                }

                var jsonString = Encoding.UTF8.GetString(bytes, 0, byteCount);
                if (string.IsNullOrWhiteSpace(jsonString))
                {
                    throw new VeltalixConnectTokenException("NULL payload json from tokenId => " + token);
                }

                var jwtToken = JsonConvert.DeserializeObject<UsernameJwtToken>(jsonString);
                // A payload that parses but has no non-blank Username falls through to the throw
                // after the try block.
                if (!string.IsNullOrWhiteSpace(jwtToken?.Username))
                {
                    return jwtToken.Username;
                }
            }
            catch (Exception)
            {
                throw;
            }

            throw new VeltalixConnectTokenException("NULL username from tokenId => " + token);
        }
    }
}
