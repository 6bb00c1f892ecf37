/*
 * Links a feature and a corporate entity, each by integer id and name, with a country name and
 * user count.
 */
namespace BelteZo.Models
{
    public class SocialProofing
    {
        public int FeatureId { get; set; }

        public string FeatureName { get; set; }

        public int CorporateId { get; set; }

        public string CorporateName { get; set; }

        public string CountryName { get; set; }

        public int NoOfUsers { get; set; }
    }
}
