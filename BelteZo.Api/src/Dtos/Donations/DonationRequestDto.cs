/*
 * Requests a donation of a decimal amount to the campaign with the given id.
 */
using BelteZo.Api.Dtos;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.Donations
{
    public class DonationRequestDto
    {
        [JsonProperty("amount")]
        public decimal Amount { get; set; }

        [JsonProperty("campaignId")]
        public int CampaignId { get; set; }
    }
}
