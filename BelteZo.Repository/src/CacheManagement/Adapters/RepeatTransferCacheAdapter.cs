/*
 * Maps a repeat transfer between its model and cache row. The beneficiary and the country are
 * nested objects stored as JSON text through the base serializer, while the beneficiary id,
 * transfer type, name, amount, currency and country code are copied directly.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Repository.CacheManagement.Tables;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    public class RepeatTransferCacheAdapter : CacheAdapterBase<RepeatTransferCache, RepeatTransfer>
    {
        public RepeatTransferCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override RepeatTransfer Adapt(RepeatTransferCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // The Country column is parsed as a Corridor and the beneficiary column as a
            // MoneyTransferBeneficiary, so both must hold JSON in those shapes, as written by the
            // overload below.
            return new RepeatTransfer
            {
                MoneyTransferBeneficiary = JsonSerializer.Deserialize<MoneyTransferBeneficiary>(cache.MoneyTransferBeneficiary),
                MoneyTransferBeneficiaryId = cache.MoneyTransferBeneficiaryId,
                TransferType = cache.TransferType,
                FullName = cache.FullName,
                SendAmount = cache.SendAmount,
                SendCurrency = cache.SendCurrency,
                CountryCode = cache.CountryCode,
                Country = JsonSerializer.Deserialize<Corridor>(cache.Country)
            };
        }

        public override RepeatTransferCache Adapt(RepeatTransfer model)
        {
            if (model == null)
            {
                return null;
            }

            // The beneficiary id and country code are stored beside the serialized objects, so
            // they can be read without parsing JSON.
            return new RepeatTransferCache
            {
                MoneyTransferBeneficiary = JsonSerializer.Serialize(model.MoneyTransferBeneficiary),
                MoneyTransferBeneficiaryId = model.MoneyTransferBeneficiaryId,
                TransferType = model.TransferType,
                FullName = model.FullName,
                SendAmount = model.SendAmount,
                SendCurrency = model.SendCurrency,
                CountryCode = model.CountryCode,
                Country = JsonSerializer.Serialize(model.Country)
            };
        }
    }
}
