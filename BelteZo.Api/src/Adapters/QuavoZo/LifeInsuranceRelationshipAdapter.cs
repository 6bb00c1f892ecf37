/*
 * Unwraps the relationship response envelope: it copies Error and Successful and converts the Data
 * payload through LifeInsuranceRelationshipResponseAdapter.
 */
using BelteZo.Api.Base;
using BelteZoModel = BelteZo.Models.QuavoZo.LifeInsuranceRelationshipQuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

public class LifeInsuranceRelationshipAdapter: AdapterBase<BelteZo.Api.Dtos.QuavoZo.LifeInsuranceRelationshipQuavoZoDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(BelteZo.Api.Dtos.QuavoZo.LifeInsuranceRelationshipQuavoZoDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        var returnModel = new BelteZoModel();
        returnModel.Error = dto.Error;
        // A null Data becomes null here, because that adapter returns null for null input, and the
        // envelope is still returned.
        returnModel.Data = new LifeInsuranceRelationshipResponseAdapter().Adapt(dto.Data);
        returnModel.Successful = dto.Successful;

        return returnModel;
    }
}
