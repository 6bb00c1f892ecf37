/*
 * Reads the beneficiary-status DTO into its model, carrying over the single
 * IsBeneficiaryUpdateRequired flag.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge.Beneficiaries;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeBeneficiaryStatusAdapter : AdapterBase<MobileRechargeBeneficiaryStatus, MobileRechargeBeneficiaryStatusDto>
    {
        public override MobileRechargeBeneficiaryStatus Adapt(MobileRechargeBeneficiaryStatusDto dto)
        {
            // A null DTO returns default, so a missing status gives no model instead of one whose
            // flag is false.
            if (dto == null) return default;
            return new MobileRechargeBeneficiaryStatus
            {
                IsBeneficiaryUpdateRequired = dto.IsBeneficiaryUpdateRequired,
            };
        }
    }
}
