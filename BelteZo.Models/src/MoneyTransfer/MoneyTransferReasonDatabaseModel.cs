/*
 * SQLite row form of MoneyTransferReason, stored in the MoneyTransferReasons table, where Id is
 * the primary key and so must be unique.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using SQLite;

    [Preserve(AllMembers = true)]
    [Table("MoneyTransferReasons")]
    public class MoneyTransferReasonDatabaseModel
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Reason { get; set; }

        public bool IsSelected { get; set; }
    }
}
