/*
 * Request body base whose UserId serializes to JSON as "userId".
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Base
{
    public class BaseRequestDto
    {
        [JsonProperty("userId")]
        public string UserId { get; set; }
    }
}
