/*
 * Describes one subscription offer: id, title, short and full descriptions, code, fee with its
 * FeeIteration text, active flag, feature list and videos, the videos reusing the ILOE video type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Models.Subscriptions;

namespace BelteZo.Api.Dtos.Subscriptions
{
    public class SubscriptionDto
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string ShortDescription { get; set; }
        public string FullDescription { get; set; }
        public string Code { get; set; }
        public decimal Fee { get; set; }
        public string FeeIteration { get; set; }
        public bool IsActive { get; set; }
        public IReadOnlyList<SubscriptionFeatureDto> Features { get; set; }
        public IReadOnlyList<ILOEVideoDto> Video { get; set; }
    }
}
