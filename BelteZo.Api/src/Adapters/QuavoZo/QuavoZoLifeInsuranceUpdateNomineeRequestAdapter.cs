/*
 * Copies a life-insurance update-nominee request model into its DTO. It maps the model's
 * lowercase-named members onto the DTO's PascalCase properties, with no conversion of the values.
 */
using BelteZo.Api.Base;
using QuavoZoLifeInsuranceUpdateNomineeRequestModel = BelteZo.Models.QuavoZo.LifeInsuranceUpdateNomineeRequestQuavoZo;
using QuavoZoLifeInsuranceUpdateNomineeRequestDto = BelteZo.Api.Dtos.QuavoZo.LifeInsuranceUpdateNomineeRequestQuavoZoDto;

namespace BelteZo.Api.Adapters.QuavoZo;

public class QuavoZoLifeInsuranceUpdateNomineeRequestAdapter: AdapterBase<QuavoZoLifeInsuranceUpdateNomineeRequestModel, QuavoZoLifeInsuranceUpdateNomineeRequestDto>
{
    public override QuavoZoLifeInsuranceUpdateNomineeRequestDto? Adapt(QuavoZoLifeInsuranceUpdateNomineeRequestModel? model)
    {
        if (model is null)
        {
            // A null model gives a null DTO rather than one with unset fields.
            return default;
        }

        // The DTO gets the same four fields as the add-nominee request, without an Id.
        return new QuavoZoLifeInsuranceUpdateNomineeRequestDto
               {
                   CountryCode = model.countryCode,
                   Name = model.name,
                   PhoneNumber = model.phoneNumber,
                   RelationshipTypeId = model.relationshipTypeId
               };
    }
}
