/*
 * Unwraps the envelope of a nominee-add response. Successful and Error are copied onto a new
 * model, and the Data payload is converted by LifeInsuranceAddNomineeResponseQuavoZoAdapter.
 */
using BelteZo.Api.Base;
using BelteZoModel = BelteZo.Models.QuavoZo.LifeInsuranceAddNomineeDataResponseQuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

public class LifeInsuranceAddNomineeDataResponseQuavoZoAdapter: AdapterBase<BelteZo.Api.Dtos.QuavoZo.LifeInsuranceAddNomineeDataResponseQuavoZoDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(BelteZo.Api.Dtos.QuavoZo.LifeInsuranceAddNomineeDataResponseQuavoZoDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        var returnModel = new BelteZoModel();
        returnModel.Successful = dto.Successful;
        returnModel.Error = dto.Error;
        // That adapter returns null for null input, so a missing Data stays null while Successful
        // and Error still arrive.
        returnModel.Data = new LifeInsuranceAddNomineeResponseQuavoZoAdapter().Adapt(dto.Data);

        return returnModel;
    }
}
