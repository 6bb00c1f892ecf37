/*
 * Copies a life-insurance add-nominee request from the app model into its DTO field for field.
 * Relationship type id, country code, name and phone number pass through unchanged.
 */
using BelteZo.Api.Base;
using QuavoZoLifeInsuranceAddNomineeRequestDto = BelteZo.Api.Dtos.QuavoZo.LifeInsuranceAddNomineeRequestQuavoZoDto;
using QuavoZoLifeInsuranceAddNomineeRequestModel = BelteZo.Models.QuavoZo.LifeInsuranceAddNomineeRequestQuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

public class QuavoZoLifeInsuranceAddNomineeRequestAdapter: AdapterBase<QuavoZoLifeInsuranceAddNomineeRequestModel, QuavoZoLifeInsuranceAddNomineeRequestDto>
{
    public override QuavoZoLifeInsuranceAddNomineeRequestDto? Adapt(QuavoZoLifeInsuranceAddNomineeRequestModel? model)
    {
        if (model is null)
        {
            // Null input returns null instead of an empty request DTO.
            return default;
        }

        // No Id is set here. The add-nominee response adapter, in contrast, also copies Id.
        return new QuavoZoLifeInsuranceAddNomineeRequestDto
               {
                   RelationshipTypeId = model.RelationshipTypeId,
                   CountryCode = model.CountryCode,
                   Name = model.Name,
                   PhoneNumber = model.PhoneNumber
               };
    }
}
