/*
 * Copies social proofing figures from DTO to the SocialProofing model: a feature, a corporate, a
 * country name and a user count.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class SocialProofingAdapter : AdapterBase<SocialProofingDto, SocialProofing>
    {
        public override SocialProofing Adapt(SocialProofingDto dto)
        {
            // A null dto gives a null model, so no empty SocialProofing with zero users is
            // produced.
            if (dto == null)
            {
                return null;
            }

            return new SocialProofing()
            {
                CorporateId = dto.CorporateId,
                CorporateName = dto.CorporateName,
                CountryName = dto.CountryName,
                FeatureId = dto.FeatureId,
                FeatureName = dto.FeatureName,
                NoOfUsers = dto.NoOfUsers
            };
        }
    }
}
