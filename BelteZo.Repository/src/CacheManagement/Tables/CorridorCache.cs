/*
 * sqlite-net row for table "corridors", keyed by Name in column "id". The other properties use
 * their own names as columns, and MoneyTransferMethods is held as a single string.
 */
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [TableAttribute(name: "corridors")]
    public class CorridorCache
    {
        #region Public Properties

        [PrimaryKeyAttribute]
        [ColumnAttribute(name: "id")]
        public string Name { get; set; }

        public string Code2 { get; set; }

        public string Code3 { get; set; }

        public string Currency { get; set; }

        public bool IsPopular { get; set; }

        public string IsdCode { get; set; }

        public string MoneyTransferMethods { get; set; }
        #endregion Public Properties
    }
}
