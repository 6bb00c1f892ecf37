/*
 * Describes an ILOE policy in the older shape: subscription id, holder name, policy number, phone,
 * payment option, expiry, auto payment and fully-paid flags.
 */
using Newtonsoft.Json;
using System;
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.ILOE.ILOEOld
{
    public class ILOEOldPolicyDetailsDto
    {
        [JsonProperty("subscriptionId")]
        public string SubscriptionId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("policyNumber")]
        public string PolicyNumber { get; set; }

        /// <summary>
        /// The JSON key "phoneNumber" feeds MobileNumber.
        /// </summary>
        [JsonProperty("phoneNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty("paymentOption")]
        public string PaymentOption { get; set; }

        /// <summary>
        /// Nullable, so a policy without an expiry date reads as null.
        /// </summary>
        [JsonProperty("expiryDate")]
        public DateTime? ExpiryDate { get; set; }

        [JsonProperty("isAutoPayment")]
        public bool IsAutoPaymentEnabled { get; set; }

        [JsonProperty("isFullyPaid")]
        public bool IsFullyPaid { get; set; }
    }
}
