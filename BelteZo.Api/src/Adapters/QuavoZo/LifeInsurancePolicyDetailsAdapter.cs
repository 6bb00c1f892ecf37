/*
 * Maps a life insurance policy DTO to the model, copying the holder name, policy number, claim
 * amount and active flag directly. The nested NomineeDetails is converted through a new
 * NomineeDetailsAdapter.
 */
using BelteZo.Api.Base;
using BelteZoModel = BelteZo.Models.QuavoZo.LifeInsurancePolicyDetails;

namespace BelteZo.Api.Adapters.QuavoZo;

public class LifeInsurancePolicyDetailsAdapter: AdapterBase<BelteZo.Api.Dtos.QuavoZo.LifeInsurancePolicyDetailsDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(BelteZo.Api.Dtos.QuavoZo.LifeInsurancePolicyDetailsDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
           PolicyHolderName = dto.PolicyHolderName,
           PolicyNumber = dto.PolicyNumber,
           ClaimAmount = dto.ClaimAmount,
           IsActive = dto.IsActive,
           NomineeDetails = new NomineeDetailsAdapter().Adapt(dto.NomineeDetails),
               };
    }
}
