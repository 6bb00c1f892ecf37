/*
 * sqlite-net row for table "expiring_card_renewal_details": two text columns and no primary key.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [TableAttribute(name: "expiring_card_renewal_details")]
    public class ExpiringCardRenewalDetailsCache
    {
        public string DashboardInfoCard { get; set; }

        public string CardDeliveryAndFAQs { get; set; }

    }
}
