/*
 * One membership benefit: id, title, subtitle, price string, display order, and a separate summary
 * title and subtitle. The price stays text, and DisplayOrder defaults to 0 if absent.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    public class ValuePropsBenefitDto
    {
        [JsonProperty("benefitId")]
        public int BenefitId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("subtitle")]
        public string Subtitle { get; set; }

        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("displayOrder")]
        public int DisplayOrder { get; set; }

        [JsonProperty("summaryTitle")]
        public string SummaryTitle { get; set; }

        [JsonProperty("summarySubtitle")]
        public string SummarySubtitle { get; set; }
    }
}
