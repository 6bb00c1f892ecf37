/*
 * sqlite-net row for its table, keyed by Id in column "id". It holds a success flag, an error text
 * and a Data string.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [TableAttribute(name: "drararix_plus_country_details_cache")]
    public class QuavoZoCountryDetailsCache
    {
        #region Public Properties

        [PrimaryKeyAttribute]
        [ColumnAttribute(name: "id")]
        public string Id { get; set; }

        public bool IsSuccessful { get; set; }

        public string Error { get; set; }

        public string Data { get; set; }

        #endregion Public Properties
    }
}
