/*
 * A user's referral code and count, whether a reward was given, and a video link with its
 * thumbnail.
 */
namespace BelteZo.Models.Api
{
    public class ReferralProgram
    {
        public string ReferralCode { get; set; }
        public int ReferralCount { get; set; }
        public bool RewardedForReferral { get; set; }
        public string VideoURL { get; set; }
        public string VideoThumbnailURL { get; set; }
    }
}
