/*
 * Discount applied to a recharge, shown with a title, a description and a logo.
 */
using BelteZo.Models.Api;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class MobileRechargeDiscountDto
    {
        [JsonProperty("title")]
        public string Title
        {
            get; set;
        }

        [JsonProperty("description")]
        public string Description
        {
            get; set;
        }

        [JsonProperty("logoUrl")]
        public string LogoUrl
        {
            get; set;
        }

        /// <summary>
        /// Key names differ: DiscountedAmount reads "discountValue" and DiscountedFeeAmount reads
        /// "discountedFeeValue"; both use the TransactionAmount model rather than
        /// TransactionAmountDto.
        /// </summary>
        [JsonProperty("discountValue")]
        public TransactionAmount DiscountedAmount
        {
            get; set;
        }

        [JsonProperty("discountedFeeValue")]
        public TransactionAmount DiscountedFeeAmount
        {
            get; set;
        }
    }
}
