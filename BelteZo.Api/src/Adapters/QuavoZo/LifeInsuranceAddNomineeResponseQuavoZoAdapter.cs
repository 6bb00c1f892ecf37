/*
 * Maps a nominee DTO into the nominee model, copying the relationship type, country code, name,
 * phone number and Id. A null DTO gives null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZoModel = BelteZo.Models.QuavoZo.LifeInsuranceAddNomineeResponseQuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

public class LifeInsuranceAddNomineeResponseQuavoZoAdapter: AdapterBase<LifeInsuranceAddNomineeResponseQuavoZoDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(LifeInsuranceAddNomineeResponseQuavoZoDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        // PolicyDetails is assigned directly without a nested adapter, which compiles only because
        // the DTO and the model use compatible types for it.
        return new BelteZoModel
               {
           RelationshipTypeId = dto.RelationshipTypeId,
           CountryCode = dto.CountryCode,
           Name = dto.Name,
           PhoneNumber = dto.PhoneNumber,
           Id = dto.Id,
                   PolicyDetails = dto.PolicyDetails
               };
    }
}
