/*
 * Converts between the BNPLProduct model and its BNPLProductCache row in both directions. Scalar
 * fields are copied as they are, while the two detail lists are packed into JSON text columns
 * through the serializer passed to the base class. Null input in either direction gives null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.BNPL;
using BelteZo.Repository.CacheManagement.Tables;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class BNPLProductCacheAdapter : CacheAdapterBase<BNPLProductCache, BNPLProduct>
    {
        public BNPLProductCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        { }

        public override BNPLProduct Adapt([MaybeNull] BNPLProductCache cache)
        {
            if(cache == null)
            {
                return null;
            }

            // PhoneDetails and Installments are read back as IReadOnlyList from the JSON the other
            // Adapt wrote, so both directions must keep the same element types.
            return new BNPLProduct()
            {
                ProductId = cache.ProductId,
                DeliveryDate = cache.DeliveryDate,
                PhoneDetails = JsonSerializer.Deserialize<IReadOnlyList<BNPLProductDetail>>(cache.PhoneDetails),
                Installments = JsonSerializer.Deserialize<IReadOnlyList<BNPLInstallment>>(cache.Installments)
            };
        }

        public override BNPLProductCache Adapt([MaybeNull] BNPLProduct model)
        {
            if(model == null)
            {
                return null;
            }

            // The row stores each list as a single text value, so each list is turned into a JSON
            // string here.
            return new BNPLProductCache()
            {
                ProductId = model.ProductId,
                DeliveryDate = model.DeliveryDate,
                PhoneDetails = JsonSerializer.Serialize(model.PhoneDetails),
                Installments = JsonSerializer.Serialize(model.Installments),
            };
        }
    }
}
