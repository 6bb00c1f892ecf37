/*
 * Maps a cached subscription row to the Subscription model and back, and the base class's list
 * overloads use this for each element. Identifiers, text, fee, fee iteration, and the activity and
 * upgrade flags copy across unchanged. The feature and video lists are written as JSON text with
 * the injected serializer and parsed back on read.
 */
using System.Collections.Generic;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Repository.CacheManagement.Tables;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    /// <summary>
    /// Features and videos are lists and go into the row as JSON; everything else maps one to one.
    /// </summary>
    public class SubscriptionCacheAdapter : CacheAdapterBase<SubscriptionCache, Subscription>
    {
        public SubscriptionCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override Subscription Adapt(SubscriptionCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // The row's Videos column fills the model's Video property. Features is read back as a
            // list of SubscriptionFeature and Videos as a list of VideoDetails, the same shapes
            // the write mapping serializes.
            return new Subscription
            {
                Id = cache.Id,
                Title = cache.Title,
                ShortDescription = cache.ShortDescription,
                FullDescription = cache.FullDescription,
                Code = cache.Code,
                Fee = cache.Fee,
                FeeIteration = cache.FeeIteration,
                IsActive = cache.IsActive,
                Features = JsonSerializer.Deserialize<IReadOnlyList<SubscriptionFeature>>(cache.Features),
                IsActiveInParent = cache.IsActiveInParent,
                CanUpgradeFromChild = cache.CanUpgradeFromChild,
                Video = JsonSerializer.Deserialize<IReadOnlyList<VideoDetails>>(cache.Videos)
            };
        }

        /// <summary>
        /// Mirror of the read mapping; a field added to Subscription must be added in both
        /// directions to survive caching.
        /// </summary>
        public override SubscriptionCache Adapt(Subscription model)
        {
            if (model == null)
            {
                return null;
            }

            // Features and Video are each serialized as a whole list. Whatever text the serializer
            // produces for a null or empty list is stored and later parsed by the read mapping.
            return new SubscriptionCache
            {
                Id = model.Id,
                Title = model.Title,
                ShortDescription = model.ShortDescription,
                FullDescription = model.FullDescription,
                Code = model.Code,
                Fee = model.Fee,
                FeeIteration = model.FeeIteration,
                IsActive = model.IsActive,
                Features = JsonSerializer.Serialize(model.Features),
                IsActiveInParent = model.IsActiveInParent,
                CanUpgradeFromChild = model.CanUpgradeFromChild,
                Videos = JsonSerializer.Serialize(model.Video)
            };
        }
    }
}
