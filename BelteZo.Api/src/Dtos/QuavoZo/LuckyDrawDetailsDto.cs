/*
 * Lucky draw entry with ticket number, name, next draw and prize, all held as strings, so the draw
 * time is not parsed here.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class LuckyDrawDetailsDto
    {
        [JsonProperty("ticketNumber")]
        public string TicketNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("nextDrawAt")]
        public string NextDrawAt { get; set; }

        [JsonProperty("prize")]
        public string Prize { get; set; }
    }
}
