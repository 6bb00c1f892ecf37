/*
 * Derives the ReferralProgram model from a whole UserProfileDto. It picks out the referral code,
 * count, reward flag and the two referral video links, and UserProfileAdapter calls it with its
 * own DTO.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters
{
    public class ReferralProgramAdapter : AdapterBase<UserProfileDto, ReferralProgram>
    {
        public override ReferralProgram Adapt(UserProfileDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // Both video links pass through Escape(true) before they are stored.
            return new ReferralProgram
            {
                ReferralCode = dto.ReferralCode,
                ReferralCount = dto.ReferralCount,
                RewardedForReferral = dto.RewardedForReferral,
                VideoThumbnailURL = dto.ReferralProgramVideoThumbnailURL.Escape(true),
                VideoURL = dto.ReferralProgramVideoURL.Escape(true)
            };
        }
    }
}
