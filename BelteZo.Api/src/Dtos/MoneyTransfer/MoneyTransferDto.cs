/*
 * Summarises one money transfer for listing: beneficiary, amounts, method, status, delay window,
 * name parts, cash pickup details and a summary map.
 */
using System;
using System.Collections.Generic;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class MoneyTransferDto
    {
        public string Id { get; set; }

        public string BeneficiaryFullName { get; set; }

        public string BeneficiaryPhoneNumber { get; set; }

        public TransactionAmountDto SendAmount { get; set; }

        public TransactionAmountDto ReceiveAmount { get; set; }

        public string TransferMethod { get; set; }

        public DateTime DateSent { get; set; }

        public string ReferralCode { get; set; }

        public string Status { get; set; }

        public string Remarks { get; set; }
        /// <summary>
        /// DelayType comes from the models layer; the nullable delay dates and remaining hours stay
        /// null when the payload omits them.
        /// </summary>
        public MoneyTransferDelayType DelayType { get; set; }
        public DateTime? DelayStartDate { get; set; }
        public DateTime? DelayEndDate { get; set; }
        public double? DelayTimeRemainingInHours { get; set; }
        public string DelayCountryCode { get; set; }
        public string DelayCountryName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public CashPickupTransferDetailsDto CashPickupTransferDetailsDto { get; set; }
        /// <summary>
        /// Keyed text pairs; a Dictionary does not promise entry order, so any display order must
        /// come from elsewhere.
        /// </summary>
        public Dictionary<string, string> TransferSummary { get; set; }
    }
}
