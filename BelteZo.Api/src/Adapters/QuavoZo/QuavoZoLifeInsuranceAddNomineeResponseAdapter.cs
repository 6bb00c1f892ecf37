/*
 * Maps the nominee model back to the nominee DTO, which is the reverse of
 * LifeInsuranceAddNomineeResponseQuavoZoAdapter. It uses local aliases for both types so they can
 * be told apart, and a null model gives a null DTO.
 */
using BelteZo.Api.Base;
using QuavoZoLifeInsuranceAddNomineeResponseDto = BelteZo.Api.Dtos.QuavoZo.LifeInsuranceAddNomineeResponseQuavoZoDto;
using QuavoZoLifeInsuranceAddNomineeResponseModel = BelteZo.Models.QuavoZo.LifeInsuranceAddNomineeResponseQuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

public class QuavoZoLifeInsuranceAddNomineeResponseAdapter: AdapterBase<QuavoZoLifeInsuranceAddNomineeResponseModel, QuavoZoLifeInsuranceAddNomineeResponseDto>
{
    public override QuavoZoLifeInsuranceAddNomineeResponseDto? Adapt(QuavoZoLifeInsuranceAddNomineeResponseModel? model)
    {
        if (model is null)
        {
            return default;
        }

        // Only the five nominee fields are copied. PolicyDetails, which the opposite adapter
        // carries over, is not set here, so the DTO keeps whatever value it starts with.
        return new QuavoZoLifeInsuranceAddNomineeResponseDto
               {
           RelationshipTypeId = model.RelationshipTypeId,
           CountryCode = model.CountryCode,
           Name = model.Name,
           PhoneNumber = model.PhoneNumber,
           Id = model.Id
               };
    }
}
