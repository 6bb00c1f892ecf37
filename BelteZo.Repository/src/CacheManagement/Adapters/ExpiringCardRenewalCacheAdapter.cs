/*
 * Stores a CardRenewalInfo as an ExpiringCardRenewalDetailsCache row holding two JSON strings, one
 * for DashboardInfoCard and one for CardDeliveryAndFAQs, and rebuilds the model from them. Null
 * input in either direction gives null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.CardRenewal;
using BelteZo.Repository.CacheManagement.Tables;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class ExpiringCardRenewalCacheAdapter : CacheAdapterBase<ExpiringCardRenewalDetailsCache, CardRenewalInfo>
    {
        public ExpiringCardRenewalCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override CardRenewalInfo Adapt([MaybeNull] ExpiringCardRenewalDetailsCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // Each column is deserialized back to its own type. The row carries nothing else, so
            // the model holds only what these two JSON values hold.
            return new CardRenewalInfo()
            {
                DashboardInfoCard = JsonSerializer.Deserialize<DashboardInfoCard>(cache.DashboardInfoCard),
                CardDeliveryAndFAQs = JsonSerializer.Deserialize<CardDeliveryDetailsAndFAQs>(cache.CardDeliveryAndFAQs),
            };
        }

        public override ExpiringCardRenewalDetailsCache Adapt([MaybeNull] CardRenewalInfo model)
        {
            if(model == null)
            {
                return null;
            }

            // The two parts are serialized separately so that each can be read back with its own
            // type.
            return new ExpiringCardRenewalDetailsCache()
            {
                DashboardInfoCard = JsonSerializer.Serialize(model.DashboardInfoCard),
                CardDeliveryAndFAQs = JsonSerializer.Serialize(model.CardDeliveryAndFAQs)
            };
        }
    }
}
