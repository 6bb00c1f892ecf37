/*
 * Maps a country between its model form and a flat cache row. Codes, name, currency, provider and
 * the three flags are copied as they are, while Rates and MoneyTransferMethods are turned into
 * JSON strings on the way in and parsed back on the way out.
 */
using System.Collections.Generic;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Base.Services.Serialization;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    public class MoneyTransferCountryCacheAdapter : CacheAdapterBase<MoneyTransferCountryCache, Country>
    {
        /// <summary>
        /// Holds the same serializer instance that is passed to the base, which also exposes it as
        /// JsonSerializer.
        /// </summary>
        readonly IJsonSerializer _jsonSerializer;
        public MoneyTransferCountryCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
            _jsonSerializer = jsonSerializer;
        }
        /// <summary>
        /// Rates is read as CountryRates and MoneyTransferMethods as a read-only list, so these
        /// columns must hold JSON written by the overload below.
        /// </summary>
        public override Country Adapt(MoneyTransferCountryCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            return new Country
            {
                Code2 = cache.Code2,
                Code3 = cache.Code3,
                Name = cache.Name,
                CashPickUpProvider = cache.CashPickUpProvider,
                IsBankTransfer = cache.IsBankTransfer,
                IsCashPickup = cache.IsCashPickup,
                IsPopular = cache.IsPopular,
                Currency = cache.Currency,
                Rates = _jsonSerializer.Deserialize<CountryRates>(cache.Rates),
                MoneyTransferMethods = _jsonSerializer.Deserialize<IReadOnlyList<MoneyTransferMethod>>(cache.MoneyTransferMethods)
            };
        }

        /// <summary>
        /// Passes Rates and MoneyTransferMethods to the serializer without a null check of its own.
        /// </summary>
        public override MoneyTransferCountryCache Adapt(Country model)
        {
            if (model == null)
            {
                return null;
            }

            return new MoneyTransferCountryCache
            {
                Code2 = model.Code2,
                Code3 = model.Code3,
                Name = model.Name,
                CashPickUpProvider = model.CashPickUpProvider,
                IsBankTransfer = model.IsBankTransfer,
                IsCashPickup = model.IsCashPickup,
                IsPopular = model.IsPopular,
                Currency = model.Currency,
                Rates = _jsonSerializer.Serialize(model.Rates),
                MoneyTransferMethods = _jsonSerializer.Serialize(model.MoneyTransferMethods)
            };
        }
    }
}
