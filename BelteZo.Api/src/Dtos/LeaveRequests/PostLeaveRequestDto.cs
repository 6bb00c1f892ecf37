/*
 * Leave request body whose JSON keys are PascalCase and match the property names exactly,
 * including "Attaachment".
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.LeaveRequests
{
    [Preserve(AllMembers = true)]
    public class PostLeaveRequestDto 
    {
        [JsonProperty("TypeId")]
        public int TypeId { get; set; }

        /// <summary>
        /// Dates travel as plain strings; no format is parsed or checked here.
        /// </summary>
        [JsonProperty("StartDate")]
        public string StartDate { get; set; }

        [JsonProperty("EndDate")]
        public string EndDate { get; set; }

        [JsonProperty("Note")]
        public string Note { get; set; }

        [JsonProperty("Attaachment")]
        public string Attaachment { get; set; }
    }
}
