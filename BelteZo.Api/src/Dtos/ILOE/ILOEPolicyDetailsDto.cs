/*
 * Policy summary for one ILOE subscription, with the name, policy number, phone, payment option,
 * expiry and auto-payment flag.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System;

namespace BelteZo.Api.Dtos.ILOE
{
    public class ILOEPolicyDetailsDto
    {
        [JsonProperty("subscriptionId")]
        public long SubscriptionId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("policyNumber")]
        public string PolicyNumber { get; set; }

        /// <summary>
        /// Property and key names differ here and below: MobileNumber reads "phoneNumber" and
        /// IsAutoPaymentEnabled reads "isAutoPayment", so renaming a property leaves the JSON
        /// unchanged.
        /// </summary>
        [JsonProperty("phoneNumber")]
        public string MobileNumber { get; set; }

        [JsonProperty("paymentOption")]
        public string PaymentOption { get; set; }

        /// <summary>
        /// Null when the payload carries no expiry.
        /// </summary>
        [JsonProperty("expiryDate")]
        public DateTime? ExpiryDate { get; set; }

        [JsonProperty("isAutoPayment")]
        public bool IsAutoPaymentEnabled { get; set; }
    }
}
