/*
 * One lucky draw winner: icon URL, numeric prize type, name, ticket, corporate name, residence and
 * winning date. The date is a string, so its format passes through from the JSON unchanged.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class LuckyDrawWinnersDetailsDto
    {
        [JsonProperty("profileIconUrl")]
        public string ProfileIconUrl { get; set; }

        [JsonProperty("prizeTypeId")]
        public int PrizeTypeId { get; set; }

        [JsonProperty("winnerName")]
        public string WinnerName { get; set; }

        [JsonProperty("ticketNumber")]
        public string TicketNumber { get; set; }

        [JsonProperty("corporateName")]
        public string CorporateName { get; set; }

        [JsonProperty("residenceLocation")]
        public string ResidenceLocation { get; set; }

        [JsonProperty("winningDate")]
        public string WinningDate { get; set; }
    }
}
