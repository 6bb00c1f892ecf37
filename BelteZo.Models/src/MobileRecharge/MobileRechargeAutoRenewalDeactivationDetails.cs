/*
 * Groups mobile recharge renewal bundles with videos for auto-renewal deactivation, each held as a
 * read-only list.
 */
namespace BelteZo.Models.MobileRecharge
{
    using System.Collections.Generic;

    using BelteZo.Models.Api;

    public class MobileRechargeAutoRenewalDeactivationDetails
    {
        public IReadOnlyList<MobileRechargeRenewalsBundle> MobileRechargeRenewalsDetails { get; set; }

        public IReadOnlyList<VideoDetails> MobileRechargeRenewalsVideos { get; set; }
    }
}
