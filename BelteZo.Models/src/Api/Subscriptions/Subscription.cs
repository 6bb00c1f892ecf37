/*
 * Describes a subscription plan with its texts, code, fee and fee iteration, active flag, feature
 * list and videos.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api.Subscriptions
{
    [Preserve(AllMembers = true)]
    public class Subscription
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string ShortDescription { get; set; }
        public string FullDescription { get; set; }
        public string Code { get; set; }
        public decimal Fee { get; set; }
        public string FeeIteration { get; set; }
        public bool IsActive { get; set; }
        public IReadOnlyList<SubscriptionFeature> Features { get; set; }
        /// <summary>
        /// IsActiveInParent and CanUpgradeFromChild relate this plan to a parent or child plan that
        /// this class does not reference.
        /// </summary>
        public bool IsActiveInParent { get; set; }
        public bool CanUpgradeFromChild { get; set; }
        public IReadOnlyList<VideoDetails> Video { get; set; }
    }
}
