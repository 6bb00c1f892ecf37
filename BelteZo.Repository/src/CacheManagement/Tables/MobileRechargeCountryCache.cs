/*
 * sqlite-net row for table "mobile_recharge_countries", keyed by Code2 in column "id". Code3 is
 * indexed, and IsPopular is stored as a boolean column.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [TableAttribute(name: "mobile_recharge_countries")]
    public class MobileRechargeCountryCache
    {
        #region Public Properties

        [PrimaryKeyAttribute]
        [ColumnAttribute(name: "id")]
        public string Code2 { get; set; }

        [IndexedAttribute]
        public string Code3 { get; set; }

        public string Name { get; set; }

        public string IsdCode { get; set; }

        public bool IsPopular { get; set; }

        #endregion Public Properties
    }
}
