/*
 * One auto-renewal bundle per beneficiary and product, as listed by
 * MobileRechargeAutoRenewalDeactivationDetailsDto.
 */
using BelteZo.Models.Api;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MobileRecharge
{
    [Preserve(AllMembers = true)]
    public class MobileRechargeRenewalsBundleDto
    {
        [JsonProperty("providerLogoUrl")]
        public string ProviderLogoUrl
        {
            get; set;
        }

        [JsonProperty("beneficiaryPhoneNumber")]
        public string BeneficiaryPhoneNumber
        {
            get; set;
        }

        [JsonProperty("beneficiaryFullname")]
        public string BeneficiaryFullname
        {
            get; set;
        }

        [JsonProperty("productCode")]
        public string ProductCode
        {
            get; set;
        }

        [JsonProperty("productDescription")]
        public string ProductDescription
        {
            get; set;
        }

        /// <summary>
        /// C# names differ from the keys here: RenewalBundleStatus reads "status", and
        /// BeneficiaryID below reads "beneficiaryId".
        /// </summary>
        [JsonProperty("status")]
        public string RenewalBundleStatus
        {
            get; set;
        }

        /// <summary>
        /// Kept as a string, so no date parsing happens on read and any ordering by it would be
        /// textual.
        /// </summary>
        [JsonProperty("nextRenewalDate")]
        public string NextRenewalDate
        {
            get; set;
        }

        /// <summary>
        /// A decimal with no currency field beside it; it is 0 when absent.
        /// </summary>
        [JsonProperty("totalPrice")]
        public decimal TotalPrice
        {
            get; set;
        }

        [JsonProperty("beneficiaryId")]
        public string BeneficiaryID
        {
            get; set;
        }
    }
}
