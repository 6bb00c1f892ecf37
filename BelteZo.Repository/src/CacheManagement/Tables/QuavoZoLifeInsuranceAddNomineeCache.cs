/*
 * sqlite-net row with no primary key; its lower-case property names are used as column names as
 * they stand.
 */
using BelteZo.Models.Api;
using BelteZo.Models.Attributes;
using SQLite;

namespace BelteZo.Repository.CacheManagement.Tables
{
    [Preserve(AllMembers = true)]
    [TableAttribute(name: "drararix_plus_life_insurance_relationship_cache")]
    public class QuavoZoLifeInsuranceAddNomineeCache
    {
        #region Public Properties
        public bool isSuccessful { get; set; }

        public string errorMessage { get; set; }

        public string Data { get; set; }

        #endregion Public Properties
    }
}
