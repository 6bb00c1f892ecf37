/*
 * Auto-renewal offer attached to a recharge: eligibility, a validity string, the renewal date and
 * the videos.
 */
using BelteZo.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class MobileRechargeAutoRenewalDetailsDto
    {
        [JsonProperty("isEligibleForRenewal")]
        public bool IsEligibleForAutoRenewal
        {
            get; set;
        }

        [JsonProperty("validity")]
        public string Validity
        {
            get; set;
        }

        /// <summary>
        /// Not nullable: a missing "renewalDate" yields DateTime.MinValue, whereas
        /// MobileRechargeRenewalsBundleDto keeps its renewal date as a string.
        /// </summary>
        [JsonProperty("renewalDate")]
        public DateTime RenewalDate
        {
            get; set;
        }

        [JsonProperty("renewalVideo")]
        public IReadOnlyList<VideoDetails> RenewalVideos
        {
            get; set;
        }
    }
}
