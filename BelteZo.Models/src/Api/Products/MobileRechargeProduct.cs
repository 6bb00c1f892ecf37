/*
 * Describes a mobile recharge product: code and display texts, provider and operator details,
 * country, popular flag, product type, send, receive, fee and total amounts, validity, region and
 * state. It also holds data, validity and talk time as text and an auto-renewal flag.
 */
using BelteZo.Models.Attributes;
using BelteZo.Models.Consts;

namespace BelteZo.Models.Api.Products
{
    [Preserve(AllMembers = true)]
    public class MobileRechargeProduct
    {
        public string ProductCode { get; set; }
        public string DisplayName { get; set; }
        public string DescriptiveDisplayName { get; set; }
        public string Description { get; set; }
        public string ProviderCode { get; set; }
        public string OperatorName { get; set; }
        public string ProviderName { get; set; }
        public string ProviderLogoURL { get; set; }
        public string CustomerCareNumber { get; set; }
        public string CountryCode { get; set; }
        public bool IsPopular { get; set; }
        public string ProductType { get; set; }
        public TransactionAmount SendAmount { get; set; }
        public TransactionAmount ReceiveAmount { get; set; }
        
        /// <summary>
        /// Two validity fields exist, this ValidityPeriodIso and the free-text Validity further
        /// down, and nothing here keeps them in step.
        /// </summary>
        public string ValidityPeriodIso { get; set; }
        public string Region { get; set; }
        public MobileRechargeCreditState State { get; set; }
        public TransactionAmount CustomerFee { get; set; }
        public TransactionAmount TotalSendAmount { get; set; }

        public string Data { get; set; }
        public string Validity { get; set; }
        public string Talktime { get; set; }
        public bool IsAutoRenewalActivated { get; set; }
    }
}
