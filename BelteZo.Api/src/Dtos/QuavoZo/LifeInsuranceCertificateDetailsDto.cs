/*
 * Adds the certificate details, as one string under "data", to ValuePropsBaseDto.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class LifeInsuranceCertificateDetailsDto : ValuePropsBaseDto
    {
        [JsonProperty("data")]
        public string Data { get; set; }
    }
}
