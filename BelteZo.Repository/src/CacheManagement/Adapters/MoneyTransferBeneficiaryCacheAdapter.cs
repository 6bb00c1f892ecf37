/*
 * Converts MoneyTransferBeneficiary models to MoneyTransferBeneficiaryCache rows and back. Most
 * fields are copied by name. BankDetails and TransactionFailureReason are nested objects stored as
 * JSON text and rebuilt as MoneyTransferBeneficiaryBankDetails and TransactionFailureReasons. The
 * model's Id becomes the row's primary key, so it identifies which row a beneficiary is stored in.
 * Null input in either direction gives null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Repository.CacheManagement.Tables;
using System.Diagnostics.CodeAnalysis;


namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class MoneyTransferBeneficiaryCacheAdapter : CacheAdapterBase<MoneyTransferBeneficiaryCache, MoneyTransferBeneficiary>
    {
        public MoneyTransferBeneficiaryCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }
        /// <summary>
        /// Rebuilds the model from a row, deserializing the two JSON columns and copying the other
        /// nineteen values.
        /// </summary>
        public override MoneyTransferBeneficiary Adapt([MaybeNull] MoneyTransferBeneficiaryCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // If BankDetails or TransactionFailureReason change type on the model, the generic
            // arguments here must change to match what the other Adapt wrote.
            return new MoneyTransferBeneficiary()
            {
                BankDetails = JsonSerializer.Deserialize<MoneyTransferBeneficiaryBankDetails>(cache.BankDetails),
                BeneficiaryDate = cache.BeneficiaryDate,
                CanPerformTransaction = cache.CanPerformTransaction,
                CashPickUpProvider = cache.CashPickUpProvider,
                CountryCode2 = cache.CountryCode2,
                FirstName = cache.FirstName,
                Id = cache.Id,
                LastName = cache.LastName,
                MiddleName = cache.MiddleName,
                MoneyTransferPurpose = cache.MoneyTransferPurpose,
                PhoneNumber = cache.PhoneNumber,
                RemarksForFailed = cache.RemarksForFailed,
                Status = cache.Status,
                SubStatus = cache.SubStatus,
                TransactionFailureReason = JsonSerializer.Deserialize<TransactionFailureReasons>(cache.TransactionFailureReason),
                TransferMethod = cache.TransferMethod,
                IsManualApproval = cache.IsManualApproval,
                FullName = cache.FullName,
                CountryName = cache.CountryName,
                ProviderName = cache.ProviderName,
                ProviderLogo= cache.ProviderLogo,
            };
        }

        /// <summary>
        /// Writes all 21 columns of the row, the same set the read side fills. Two of them go
        /// through the serializer.
        /// </summary>
        public override MoneyTransferBeneficiaryCache Adapt([MaybeNull] MoneyTransferBeneficiary model)
        {
            if (model == null)
            {
                return null;
            }

            // Fields are listed in a different order from the read side, so compare by name when
            // adding or removing one.
            return new MoneyTransferBeneficiaryCache()
            {
                TransferMethod = model.TransferMethod,
                TransactionFailureReason = JsonSerializer.Serialize(model.TransactionFailureReason),
                SubStatus = model.SubStatus,
                Status = model.Status,
                RemarksForFailed = model.RemarksForFailed,
                PhoneNumber = model.PhoneNumber,
                MoneyTransferPurpose = model.MoneyTransferPurpose,
                MiddleName = model.MiddleName,
                BankDetails = JsonSerializer.Serialize(model.BankDetails),
                BeneficiaryDate = model.BeneficiaryDate,
                CanPerformTransaction = model.CanPerformTransaction,
                CashPickUpProvider = model.CashPickUpProvider,
                CountryCode2 = model.CountryCode2,
                FirstName = model.FirstName,
                Id = model.Id,
                LastName= model.LastName,
                IsManualApproval = model.IsManualApproval,
                FullName= model.FullName,
                CountryName= model.CountryName,
                ProviderName= model.ProviderName,
                ProviderLogo= model.ProviderLogo,

            };
        }
    }

}
