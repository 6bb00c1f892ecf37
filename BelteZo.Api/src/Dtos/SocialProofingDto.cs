/*
 * Holds raw social proofing fields that SocialProofingAdapter consumes.
 */
namespace BelteZo.Api.Dtos
{
    public class SocialProofingDto
    {
        public int FeatureId { get; set; }
        public string FeatureName { get; set; }
        public int CorporateId { get; set; }
        public string CorporateName { get; set; }
        public string CountryName { get; set; }
        /// <summary>
        /// Like the two ids, this value-type count defaults to 0 when unset.
        /// </summary>
        public int NoOfUsers { get; set; }
    }
}
