/*
 * Copies a money transfer reason between its cache row and model field for field, with no JSON
 * step, so Id, Reason and IsSelected round-trip unchanged.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Repository.CacheManagement.Tables;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    public class MoneyTransferReasonCacheAdapter : CacheAdapterBase<MoneyTransferReasonCache, MoneyTransferReason>
    {
        public MoneyTransferReasonCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        /// <summary>
        /// Mirrors the overload below, mapping the same three fields the other way.
        /// </summary>
        public override MoneyTransferReason Adapt(MoneyTransferReasonCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // IsSelected is stored with the reason, so a selection made before caching comes back
            // selected when read.
            return new MoneyTransferReason
            {
                Id = cache.Id,
                Reason = cache.Reason,
                IsSelected = cache.IsSelected
            };
        }

        /// <summary>
        /// Null in gives null out, matching the other adapters.
        /// </summary>
        public override MoneyTransferReasonCache Adapt(MoneyTransferReason model)
        {
            if (model == null)
            {
                return null;
            }

            return new MoneyTransferReasonCache
            {
                Id = model.Id,
                Reason = model.Reason,
                IsSelected = model.IsSelected
            };
        }
    }
}
