/*
 * sqlite-net row for table "languages", keyed by Culture in column "id". Display texts, names and
 * the IsVideoLangauge flag are plain columns named after their properties.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [TableAttribute(name: "languages")]
    public class LanguageCache
    {
        #region Public Properties

        [PrimaryKeyAttribute]
        [ColumnAttribute(name: "id")]
        public string Culture { get; set; }

        public string CountryCode { get; set; }

        public string Name { get; set; }

        public string NativeName { get; set; }

        public string Description { get; set; }

        public string TitleText { get; set; }

        public string ContinueText { get; set; }

        public bool IsVideoLangauge { get; set; }

        #endregion Public Properties
    }
}
