/*
 * Declares the SQLite table money_transfer_countries, keyed by Code2 stored in the column "id",
 * with an index on Code3.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [TableAttribute("money_transfer_countries")]
    [Preserve(AllMembers = true)]
    public class MoneyTransferCountryCache
    {
        [PrimaryKey]
        [Column("id")]
        public string Code2 { get; set; }

        /// <summary>
        /// Indexed creates a non-unique index on Code3, so lookups by that code need not scan the
        /// whole table.
        /// </summary>
        [Indexed]
        public string Code3 { get; set; }

        public string Name { get; set; }

        public string Currency { get; set; }

        public bool IsPopular { get; set; }

        public string CashPickUpProvider { get; set; }

        public bool IsBankTransfer { get; set; }

        public bool IsCashPickup { get; set; }

        public string Rates { get; set; }

        public string MoneyTransferMethods { get; set; }
    }
}
