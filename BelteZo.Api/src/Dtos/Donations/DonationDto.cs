/*
 * Describes one donation campaign with its image, title, description and permit number.
 */
using BelteZo.Api.Dtos;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.Donations
{
    public class DonationDto
    {
        /// <summary>
        /// Read from "id"; DonationRequestDto sends its CampaignId under "campaignId" instead.
        /// </summary>
        [JsonProperty("id")]
        public int CampaignId { get; set; }

        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }

        [JsonProperty("name")]
        public string Title { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("permitNumber")]
        public string PermitNumber { get; set; }
    }
}
