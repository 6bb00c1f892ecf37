/*
 * Builds the outgoing beneficiary-creation DTO from the model. It copies the user id and hands the
 * nested beneficiary to MobileRechargePostBeneficiaryDetailsAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge.Beneficiaries;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargePostBeneficiaryAdapter : AdapterBase<MobileRechargePostBeneficiary, MobileRechargePostBeneficiaryDto>
    {
        public override MobileRechargePostBeneficiaryDto Adapt(MobileRechargePostBeneficiary model)
        {
            // The direction is model to DTO. A null model returns default, and a null nested
            // Beneficiary is left to the details adapter, which returns default for it too.
            if (model == null) return default;
            return new MobileRechargePostBeneficiaryDto
            {
                UserId = model.UserId,
                Beneficiary = new MobileRechargePostBeneficiaryDetailsAdapter().Adapt(model.Beneficiary),
            };
        }
    }
}
