/*
 * Declares the SQLite table money_transfer_reasons, one row per reason keyed by the integer Id in
 * the column "id".
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [TableAttribute("money_transfer_reasons")]
    [Preserve(AllMembers = true)]
    public class MoneyTransferReasonCache
    {
        [PrimaryKey]
        [Column("id")]
        public int Id { get; set; }

        public string Reason { get; set; }

        public bool IsSelected { get; set; }
    }
}
