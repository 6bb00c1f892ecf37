/*
 * Price breakdown for a chosen recharge product, together with its discount, the product itself
 * and its auto-renewal offer.
 */
using BelteZo.Api.Dtos.MobileRecharge.Products;
using BelteZo.Models.Api;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class MobileRechargeTransactionDetailsDto
    {
        /// <summary>
        /// Each amount key ends in "Value" while its property ends in "Amount"; all four use
        /// TransactionAmount, not TransactionAmountDto.
        /// </summary>
        [JsonProperty("sendValue")]
        public TransactionAmount SendAmount
        {
            get; set;
        }

        [JsonProperty("feeValue")]
        public TransactionAmount FeeAmount
        {
            get; set;
        }

        [JsonProperty("receiveValue")]
        public TransactionAmount ReceiveAmount
        {
            get; set;
        }

        [JsonProperty("totalValue")]
        public TransactionAmount TotalAmount
        {
            get; set;
        }
        
        /// <summary>
        /// Holds a whole MobileRechargeDiscountDto rather than a single amount, and is null when
        /// "discount" is missing.
        /// </summary>
        [JsonProperty("discount")]
        public MobileRechargeDiscountDto DiscountedAmount
        {
            get; set;
        }

        [JsonProperty("product")]
        public MobileRechargeProductDto SelectedProduct
        {
            get; set;
        }

        [JsonProperty("renewalInfo")]
        public MobileRechargeAutoRenewalDetailsDto AutoRenewalDetails
        {
            get;set;
        }
    }
}
