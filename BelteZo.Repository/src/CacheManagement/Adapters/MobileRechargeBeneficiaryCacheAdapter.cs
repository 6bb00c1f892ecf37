/*
 * Maps MobileRechargeBeneficiary to MobileRechargeBeneficiaryCache and back by copying nine fields
 * by name. These are the id, full name, phone number, recharge type, country code, provider name,
 * provider logo, status and remarks. Nothing passes through the serializer, and null input returns
 * null.
 */
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Api;
using BelteZo.Repository.CacheManagement.Tables;
using System.Diagnostics.CodeAnalysis;

namespace BelteZo.Repository.CacheManagement.Adapters
{
    ///<inheritdoc/>
    public class MobileRechargeBeneficiaryCacheAdapter : CacheAdapterBase<MobileRechargeBeneficiaryCache, MobileRechargeBeneficiary>
    {
        public MobileRechargeBeneficiaryCacheAdapter(IJsonSerializer jsonSerializer) : base(jsonSerializer)
        {
        }

        public override MobileRechargeBeneficiary Adapt([MaybeNull] MobileRechargeBeneficiaryCache cache)
        {
            if (cache == null)
            {
                return null;
            }

            // All nine row fields are copied. A field added to the model must be added here and in
            // the other Adapt, or it is lost on the way through the cache.
            return new MobileRechargeBeneficiary()
            {
                BeneficiaryId = cache.BeneficiaryId,
                FullName = cache.FullName,
                PhoneNumber = cache.PhoneNumber,
                RechargeType = cache.RechargeType,
                CountryCode = cache.CountryCode,
                ProviderName = cache.ProviderName,
                ProviderLogo = cache.ProviderLogo,
                Status = cache.Status,
                Remarks = cache.Remarks
            };
        }

        public override MobileRechargeBeneficiaryCache Adapt([MaybeNull] MobileRechargeBeneficiary model)
        {
            if (model == null)
            {
                return null;
            }

            // Mirrors the read direction field for field, so saving and then loading a beneficiary
            // gives back the same nine values.
            return new MobileRechargeBeneficiaryCache()
            {
                BeneficiaryId = model.BeneficiaryId,
                FullName = model.FullName,
                PhoneNumber = model.PhoneNumber,
                RechargeType = model.RechargeType,
                CountryCode = model.CountryCode,
                ProviderName = model.ProviderName,
                ProviderLogo = model.ProviderLogo,
                Status = model.Status,
                Remarks = model.Remarks
            };
        }
    }
}
