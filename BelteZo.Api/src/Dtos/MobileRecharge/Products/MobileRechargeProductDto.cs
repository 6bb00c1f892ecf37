/*
 * One purchasable recharge product with its provider, country, plan details, and send and receive
 * amounts.
 */
using BelteZo.Models.Api;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MobileRecharge.Products
{
    public class MobileRechargeProductDto
    {
        public string ProductCode
        {
            get; set;
        }

        public string DisplayName
        {
            get; set;
        }

        public string DescriptiveDisplayName
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }

        public string ProviderCode
        {
            get; set;
        }

        public string OperatorName
        {
            get; set;
        }

        public string ProviderName
        {
            get; set;
        }

        public string ProviderLogoURL
        {
            get; set;
        }

        public string CustomerCareNumber
        {
            get; set;
        }

        public string CountryCode
        {
            get; set;
        }

        public string Data
        {
            get; set;
        }

        public string Validity
        {
            get; set;
        }

        public string Talktime
        {
            get; set;
        }

        public string ProductType
        {
            get; set;
        }

        /// <summary>
        /// Reads the "IsHighlighted" key, so the name IsPopular never appears in the JSON; the
        /// members without an attribute use their property names.
        /// </summary>
        [JsonProperty("IsHighlighted")]
        public bool IsPopular
        {
            get; set;
        }

        /// <summary>
        /// Uses TransactionAmountDto here, unlike MobileRechargeTransactionDetailsDto, which uses
        /// TransactionAmount.
        /// </summary>
        public TransactionAmountDto SendAmount
        {
            get; set;
        }

        public TransactionAmountDto ReceiveAmount
        {
            get; set;
        }

        /// <summary>
        /// Both this and Validity are strings, and nothing here parses or checks either one.
        /// </summary>
        public string ValidityPeriodIso { 
            get;set;
        }

        public string Region {
            get;set;
        }

        /// <summary>
        /// Reads "hasActiveRenewal" and is false when the key is absent.
        /// </summary>
        [JsonProperty("hasActiveRenewal")]
        public bool IsAutoRenewalActivated {
            get;set;
        }
    }
}
