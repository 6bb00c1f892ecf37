/*
 * Declares the SQLite table money_transfer_beneficiaries, one row per beneficiary keyed by Id in
 * the column "id". BankDetails and TransactionFailureReason hold JSON text written by
 * MoneyTransferBeneficiaryCacheAdapter. The other properties hold plain values and use their
 * property names as column names.
 */
using BelteZo.Models.Attributes;
using SQLite;
using System;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [TableAttribute("money_transfer_beneficiaries")]
    [Preserve(AllMembers = true)]
    public class MoneyTransferBeneficiaryCache
    {
        /// <summary>
        /// Id is the only primary key, so no two rows can share a beneficiary Id.
        /// </summary>
        [PrimaryKey]
        [Column("id")]
        public string Id { get; set; }

        /// <summary>
        /// Holds the JSON of a MoneyTransferBeneficiaryBankDetails object, not separate bank
        /// columns.
        /// </summary>
        public string BankDetails { get; set; }

        public string RemarksForFailed { get; set; }

        public string MoneyTransferPurpose { get; set; }

        public string TransferMethod { get; set; }

        public DateTime BeneficiaryDate { get; set; }

        public bool IsManualApproval { get; set; }

        public string Status { get; set; }

        public string FirstName { get; set; }

        public string MiddleName { get; set; }

        public string LastName { get; set; }

        public string FullName { get; set; }

        public string CountryName { get; set; }

        public string CountryCode2 { get; set; }

        public string CashPickUpProvider { get; set; }

        public string SubStatus { get; set; }

        public string PhoneNumber { get; set; }

        public bool CanPerformTransaction { get; set; }

        /// <summary>
        /// Holds the JSON of a TransactionFailureReasons object.
        /// </summary>
        public string TransactionFailureReason { get; set; }
        
        public string ProviderName { get; set; }

        public string ProviderLogo { get; set; }
    }
}
