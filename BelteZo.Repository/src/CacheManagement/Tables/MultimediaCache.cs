/*
 * Declares the SQLite table multimedia, keyed by Identifier stored in the column "id". The other
 * properties keep their own names as column names.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [TableAttribute("multimedia")]
    [Preserve(AllMembers = true)]
    public class MultimediaCache
    {
        [PrimaryKey]
        [Column("id")]
        public string Identifier { get; set; }

        public string NationalityCode { get; set; }

        public string Language { get; set; }

        public string Type { get; set; }

        public string ThumbnailUrl { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// FeatureId is an integer column, while the row's key is a string.
        /// </summary>
        public int FeatureId { get; set; }

        public string FeatureName { get; set; }
    }
}
