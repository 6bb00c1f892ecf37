/*
 * Converts Corridor models to CorridorCache rows and back. The country codes, name, currency,
 * popularity flag and IsdCode are copied directly. The MoneyTransferMethods list is held as JSON
 * text in one column and rebuilt as an IReadOnlyList of MoneyTransferCorridorMethod. Both
 * directions return null for null input and use the JsonSerializer exposed by the base class.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Repository.CacheManagement.Tables;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class CorridorCacheAdapter : CacheAdapterBase<CorridorCache, Corridor>
    {
        private readonly IJsonSerializer _jsonSerializer;

        public CorridorCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
            _jsonSerializer = jsonSerializer;
        }

        public override Corridor Adapt([MaybeNull] CorridorCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // Deserialization must target the element type the other Adapt serialized, or the
            // stored methods will not read back.
            return new Corridor()
            {
                Code2 = cache.Code2,
                Code3 = cache.Code3,
                Name = cache.Name,
                Currency = cache.Currency,
                IsPopular = cache.IsPopular,
                IsdCode = cache.IsdCode,
                MoneyTransferMethods = JsonSerializer.Deserialize<IReadOnlyList<MoneyTransferCorridorMethod>>(cache.MoneyTransferMethods)
            };
        }

        public override CorridorCache Adapt([MaybeNull] Corridor model)
        {
            if(model == null)
            {
                return null;
            }

            // The properties are listed in a different order from the read side, but the same
            // seven are set, so a round trip keeps every value.
            return new CorridorCache()
            {
                Code2 = model.Code2,
                Code3 = model.Code3,
                Name = model.Name,
                IsPopular = model.IsPopular,
                IsdCode = model.IsdCode,
                MoneyTransferMethods = JsonSerializer.Serialize(model.MoneyTransferMethods),
                Currency = model.Currency
            };
        }
    }
}
