/*
 * Converts Country to MobileRechargeCountryCache and back, copying Code2, Code3, Name, IsPopular
 * and IsdCode. Null input gives null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Api;
using BelteZo.Repository.CacheManagement.Tables;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class MobileRechargeCountryCacheAdapter : CacheAdapterBase<MobileRechargeCountryCache, Country>
    {
        public MobileRechargeCountryCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override Country Adapt([MaybeNull] MobileRechargeCountryCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // Unlike the bill payments country adapter, this one keeps IsPopular and IsdCode. The
            // same Country type therefore carries more data when it comes from this cache.
            return new Country()
            {
                Code2 = cache.Code2,
                Code3 = cache.Code3,
                Name = cache.Name,
                IsPopular = cache.IsPopular,
                IsdCode = cache.IsdCode
            };
        }

        public override MobileRechargeCountryCache Adapt([MaybeNull] Country model)
        {
            if (model == null)
            {
                return null;
            }

            // Sets the same five fields the read side copies.
            return new MobileRechargeCountryCache()
            {
                Code2 = model.Code2,
                Code3 = model.Code3,
                Name = model.Name,
                IsdCode = model.IsdCode,
                IsPopular = model.IsPopular
            };
        }
    }
}
