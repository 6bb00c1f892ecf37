/*
 * Renewal bundles available for deactivation, along with accompanying videos, read from
 * "mobileRechargeRenewals" and "videos".
 */
using BelteZo.Api.Dtos.SignUp;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MobileRecharge
{
    [Preserve(AllMembers = true)]
    public class MobileRechargeAutoRenewalDeactivationDetailsDto
    {
        [JsonProperty("mobileRechargeRenewals")]
        public IReadOnlyList<MobileRechargeRenewalsBundleDto> MobileRechargeRenewalsDetails
        {
            get; set;
        }

        /// <summary>
        /// Uses VideoDetailsDto from the SignUp DTO namespace, not the VideoDetails model used by
        /// MobileRechargeAutoRenewalDetailsDto.
        /// </summary>
        [JsonProperty("videos")]
        public IReadOnlyList<VideoDetailsDto> MobileRechargeRenewalsVideos
        {
            get; set;
        }
    }
}
