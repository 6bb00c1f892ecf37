/*
 * sqlite-net row for table "bill_payments_countries", keyed by Code2 in column "id". Code3 is
 * indexed, and Name uses its property name as column name.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [SQLite.TableAttribute(name: "bill_payments_countries")]
    public class BillPaymentsCountryCache
    {
        #region Public Properties

        [PrimaryKeyAttribute]
        [ColumnAttribute(name: "id")]
        public string Code2 { get; set; }

        [IndexedAttribute]
        public string Code3 { get; set; }

        public string Name { get; set; }

        #endregion Public Properties
    }
}
