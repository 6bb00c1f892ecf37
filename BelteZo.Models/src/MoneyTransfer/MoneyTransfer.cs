/*
 * Holds one money transfer's data as settable properties with no logic of its own: who receives
 * it, the amounts sent and received, how and when it was sent, its status, any delay, and optional
 * cash pickup details.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using System;
    using System.Collections.Generic;

    using BelteZo.Models.Api;
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransfer
    {
        public string Id { get; set; }

        public string BeneficiaryFullName { get; set; }

        public string BeneficiaryPhoneNumber { get; set; }

        public TransactionAmount SendAmount { get; set; }

        public TransactionAmount ReceiveAmount { get; set; }

        public string TransferMethod { get; set; }

        public DateTime DateSent { get; set; }

        public string ReferralCode { get; set; }

        public string Status { get; set; }

        public string Remarks { get; set; }

        /// <summary>
        /// Not nullable: None (0) means no delay, and the Delay fields below may then all be null.
        /// </summary>
        public MoneyTransferDelayType DelayType { get; set; }

        /// <summary>
        /// Each delay value is nullable and nothing here ties it to DelayType, so code reading any
        /// of them must check for null.
        /// </summary>
        public DateTime? DelayStartDate { get; set; }

        public DateTime? DelayEndDate { get; set; }

        public double? DelayTimeRemainingInHours { get; set; }

        public string DelayCountryCode { get; set; }

        public string DelayCountryName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public CashPickupTransferDetails CashPickupTransferDetails { get; set; }

        /// <summary>
        /// Nothing here creates this dictionary, so it may be null and should be checked before
        /// enumerating.
        /// </summary>
        public Dictionary<string, string> TransferSummary { get; set; }
    }
}
