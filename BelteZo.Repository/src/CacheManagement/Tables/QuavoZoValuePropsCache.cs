/*
 * sqlite-net row keyed by Id in column "id". It holds a Successful flag, an Error text and a Data
 * string.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [TableAttribute(name: "drararix_plus_value_props_cache")]
    public class QuavoZoValuePropsCache
    {
        #region Public Properties

        [PrimaryKeyAttribute]
        [ColumnAttribute(name: "id")]
        public string Id { get; set; }

        public bool Successful { get; set; }

        public string Error { get; set; }

        public string Data { get; set; }

        #endregion
    }
}
