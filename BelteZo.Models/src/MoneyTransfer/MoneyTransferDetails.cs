/*
 * Holds the full record of one money transfer: beneficiary name and details, send, receive and fee
 * amounts, conversion rate, bank details, purpose and method. It also carries the date, referral
 * code, status with remarks and pin, the status step history, a receipt link and cash pickup
 * details.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System;
    using System.Collections.Generic;

    using BelteZo.Models.Api;
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferDetails
    {
        public string BeneficiaryFullName { get; set; }

        /// <summary>
        /// A decimal here, while MoneyTransferLiveRates carries its rate as a string.
        /// </summary>
        public decimal ConversionRate { get; set; }

        public TransactionAmount SendAmount { get; set; }

        public TransactionAmount ReceiveAmount { get; set; }

        public TransactionAmount Fee { get; set; }

        public MoneyTransferBeneficiaryBankDetails BankDetails { get; set; }

        public MoneyTransferBeneficiaryPersonalDetails BeneficiaryDetails { get; set; }

        public string MoneyTransferPurpose { get; set; }
        
        public string TransferMethod { get; set; }
        
        public DateTime DateSent { get; set; }
        
        public string ReferralCode { get; set; }
        
        public string Status { get; set; }
        
        public string Remarks { get; set; }
        
        public string Pin { get; set; }
        
        /// <summary>
        /// Each MoneyTransferStatusStep flags whether it is current or still in the future.
        /// </summary>
        public List<MoneyTransferStatusStep> MoneyTransferStatusSteps { get; set; }

        public string ReceiptUri { get; set; }

        /// <summary>
        /// Holds the pickup pin, share text and pickup locations for cash pickup transfers.
        /// </summary>
        public CashPickupTransferDetails CashPickupTransferDetails { get; set; }
    }
}
