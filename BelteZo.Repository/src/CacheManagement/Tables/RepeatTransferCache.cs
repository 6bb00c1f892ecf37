/*
 * Declares the SQLite table repeat_transfer_details, keyed by MoneyTransferBeneficiaryId in the
 * column "id". Because that is the primary key, at most one row exists for each beneficiary id.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [TableAttribute("repeat_transfer_details")]
    [Preserve(AllMembers = true)]
    public class RepeatTransferCache
    {
        [PrimaryKey]
        [Column("id")]
        public string MoneyTransferBeneficiaryId { get; set; }

        /// <summary>
        /// The beneficiary itself is held as a single string column next to its id.
        /// </summary>
        public string MoneyTransferBeneficiary { get; set; }

        public string TransferType { get; set; }

        public string FullName { get; set; }

        public decimal SendAmount { get; set; }

        public string SendCurrency { get; set; }

        public string CountryCode { get; set; }

        public string Country { get; set; }
    }
}
