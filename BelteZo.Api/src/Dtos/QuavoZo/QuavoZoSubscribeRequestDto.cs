/*
 * Sends one integer QuavoZo type id, under "quavoZoTypeId", to subscribe.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;


namespace BelteZo.Api.Dtos.QuavoZo
{
    public class QuavoZoSubscribeRequestDto
    {
        [JsonProperty("quavoZoTypeId")]
        public int QuavoZoTypeId { get; set; }
    }
}
