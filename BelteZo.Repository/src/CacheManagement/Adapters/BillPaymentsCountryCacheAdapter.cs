/*
 * Maps the Country model to and from a BillPaymentsCountryCache row by copying Code2, Code3 and
 * Name, with null in giving null out.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Api;
using BelteZo.Repository.CacheManagement.Tables;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class BillPaymentsCountryCacheAdapter : CacheAdapterBase<BillPaymentsCountryCache, Country>
    {
        public BillPaymentsCountryCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override Country Adapt([MaybeNull] BillPaymentsCountryCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // Only the codes and the name come back from this cache. Other Country members, such
            // as IsPopular and IsdCode, keep their defaults in a Country built here.
            return new Country()
            {
                Code2 = cache.Code2,
                Code3 = cache.Code3,
                Name = cache.Name
            };
        }

        public override BillPaymentsCountryCache Adapt([MaybeNull] Country model)
        {
            if(model == null)
            {
                return null;
            }

            return new BillPaymentsCountryCache()
            {
                Code2 = model.Code2,
                Code3 = model.Code3,
                Name = model.Name
            };
        }
    }
}
