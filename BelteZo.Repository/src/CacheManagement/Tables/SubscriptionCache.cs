/*
 * Declares the SQLite table subscriptions, keyed by Id in the column "id", with an index on Code.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [TableAttribute("subscriptions")]
    [Preserve(AllMembers = true)]
    public class SubscriptionCache
    {
        [PrimaryKey]
        [Column("id")]
        public string Id { get; set; }

        public string Title { get; set; }

        public string ShortDescription { get; set; }

        public string FullDescription { get; set; }

        /// <summary>
        /// The index on Code speeds lookups by code. It is not declared unique, so two rows may
        /// share a Code.
        /// </summary>
        [Indexed]
        public string Code { get; set; }

        public decimal Fee { get; set; }

        public string FeeIteration { get; set; }

        public bool IsActive { get; set; }

        public string Features { get; set; }

        public bool IsActiveInParent { get; set; }

        public bool CanUpgradeFromChild { get; set; }

        public string Videos { get; set; }
    }
}
