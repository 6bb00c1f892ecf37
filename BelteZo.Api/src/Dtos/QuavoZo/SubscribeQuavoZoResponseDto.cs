/*
 * Subscription result that declares its own isSuccessful and errorMessage keys instead of deriving
 * from ValuePropsBaseDto; its data holds an IsRenewal flag.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class SubscribeQuavoZoResponseDto
    {
        [JsonProperty("isSuccessful")]
        public bool Successful { get; set; }

        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }

        [JsonProperty("data")]
        public SubscribeQuavoZoDataDto Data { get; set; }
    }

    public class SubscribeQuavoZoDataDto
    {
        [JsonProperty("isRenewal")]
        public bool IsRenewal { get; set; }
    }
}
