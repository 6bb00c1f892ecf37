/*
 * Converts one relationship entry DTO into the model by copying its Id and Name. Null input
 * returns null, which LifeInsuranceRelationshipAdapter passes on as a null Data.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZoModel = BelteZo.Models.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse;

namespace BelteZo.Api.Adapters.QuavoZo;

public class LifeInsuranceRelationshipResponseAdapter: AdapterBase<LifeInsuranceRelationshipResponseQuavoZoDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(LifeInsuranceRelationshipResponseQuavoZoDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
           Id = dto.Id,
           Name = dto.Name,
               };
    }
}
