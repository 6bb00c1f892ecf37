/*
 * Converts MoneyTransfer to MoneyTransferCache rows and back. SendAmount, ReceiveAmount and
 * DelayType are stored as JSON text, and the two amounts are rebuilt as the TransactionAmount type
 * from the Api models namespace. Identifiers, names, dates, status, remarks and the remaining
 * delay fields are copied directly. On the row, the delay dates and remaining hours are nullable,
 * so a transfer with no delay can leave them empty. Null input returns null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Repository.CacheManagement.Tables;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    public class MoneyTransferCacheAdapter : CacheAdapterBase<MoneyTransferCache, MoneyTransfer>
    {
        public MoneyTransferCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        { }

        /// <summary>
        /// Rebuilds the model from a row, deserializing three columns and copying the other
        /// thirteen.
        /// </summary>
        public override MoneyTransfer Adapt([MaybeNull] MoneyTransferCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // TransactionAmount is written with its full namespace because this file imports only
            // the MoneyTransfer models. DelayType is deserialized as MoneyTransferDelayType
            // because the other Adapt writes it through the serializer, not as plain text.
            return new MoneyTransfer()
            {
                Id = cache.Id,
                BeneficiaryFullName = cache.BeneficiaryFullName,
                BeneficiaryPhoneNumber = cache.BeneficiaryPhoneNumber,
                SendAmount = JsonSerializer.Deserialize<BelteZo.Models.Api.TransactionAmount>(cache.SendAmount),
                ReceiveAmount = JsonSerializer.Deserialize<BelteZo.Models.Api.TransactionAmount>(cache.ReceiveAmount),
                TransferMethod = cache.TransferMethod,
                DateSent = cache.DateSent,
                ReferralCode = cache.ReferralCode,
                Status = cache.Status,
                Remarks = cache.Remarks,
                DelayType = JsonSerializer.Deserialize<MoneyTransferDelayType>(cache.DelayType),
                DelayStartDate = cache.DelayStartDate,
                DelayEndDate = cache.DelayEndDate,
                DelayTimeRemainingInHours = cache.DelayTimeRemainingInHours,
                DelayCountryCode = cache.DelayCountryCode,
                DelayCountryName = cache.DelayCountryName
            };
        }

        /// <summary>
        /// Sets every one of the 16 row columns, so nothing on the row is left at its default.
        /// </summary>
        public override MoneyTransferCache Adapt([MaybeNull] MoneyTransfer model)
        {
            if (model == null)
            {
                return null;
            }

            // SendAmount and ReceiveAmount become separate JSON strings. Each must read back as
            // the same TransactionAmount type used on the read side.
            return new MoneyTransferCache()
            {
                Id = model.Id,
                BeneficiaryFullName = model.BeneficiaryFullName,
                BeneficiaryPhoneNumber = model.BeneficiaryPhoneNumber,
                SendAmount = JsonSerializer.Serialize(model.SendAmount),
                ReceiveAmount = JsonSerializer.Serialize(model.ReceiveAmount),
                TransferMethod = model.TransferMethod,
                DateSent = model.DateSent,
                ReferralCode = model.ReferralCode,
                Status = model.Status,
                Remarks = model.Remarks,
                DelayType = JsonSerializer.Serialize(model.DelayType),
                DelayStartDate = model.DelayStartDate,
                DelayEndDate = model.DelayEndDate,
                DelayTimeRemainingInHours = model.DelayTimeRemainingInHours,
                DelayCountryCode = model.DelayCountryCode,
                DelayCountryName = model.DelayCountryName,
            };
        }
    }
}
