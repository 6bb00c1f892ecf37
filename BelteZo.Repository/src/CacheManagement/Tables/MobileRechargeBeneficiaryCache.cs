/*
 * sqlite-net row for table "mobile_recharge_beneficiaries", keyed by BeneficiaryId in column "id",
 * so CacheService's delete-by-id and replace calls target a beneficiary by that value. Every other
 * field is a text column named after its property.
 */
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [TableAttribute(name: "mobile_recharge_beneficiaries")]
    public class MobileRechargeBeneficiaryCache
    {
        #region Public Properties

        [PrimaryKeyAttribute]
        [ColumnAttribute(name: "id")]
        public string BeneficiaryId { get; set; }

        public string FullName { get; set; }

        public string PhoneNumber { get; set; }

        public string RechargeType { get; set; }

        public string CountryCode { get; set; }

        public string ProviderName { get; set; }

        public string ProviderLogo { get; set; }

        public string Status { get; set; }

        public string Remarks { get; set; }

        #endregion Public Properties
    }
}
