using Newtonsoft.Json;

namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// Answer of the sign-in service's token endpoint (OAuth field names); Id is the id token,
    /// a JWT whose payload carries the username.
    /// </summary>
    public class TokenDto
    {
        [JsonProperty("id_token")]
        public string Id { get; set; }

        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
