/*
 * Declares the SQLite table money_transfer_transactions, with one row per transfer keyed by Id in
 * the column "id". SendAmount, ReceiveAmount and DelayType are JSON strings written by
 * MoneyTransferCacheAdapter. The delay dates and hours are nullable, so a row without delay data
 * can leave them null.
 */
using BelteZo.Models.Attributes;
using SQLite;
using System;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [TableAttribute("money_transfer_transactions")]
    [Preserve(AllMembers = true)]
    public class MoneyTransferCache
    {

        [PrimaryKey]
        [Column("id")]
        public string Id { get; set; }

        public string BeneficiaryFullName { get; set; }

        public string BeneficiaryPhoneNumber { get; set; }

        /// <summary>
        /// Holds the JSON of a TransactionAmount; ReceiveAmount uses the same format.
        /// </summary>
        public string SendAmount { get; set; }

        public string ReceiveAmount { get; set; }

        public string TransferMethod { get; set; }

        public DateTime DateSent { get; set; }

        public string ReferralCode { get; set; }

        public string Status { get; set; }
    
        public string Remarks { get; set; }

        public string DelayType { get; set; }

        public DateTime? DelayStartDate { get; set; }

        public DateTime? DelayEndDate { get; set; }

        public double? DelayTimeRemainingInHours { get; set; }
    
        public string DelayCountryCode { get; set; }

        public string DelayCountryName { get; set; }
    }
}
