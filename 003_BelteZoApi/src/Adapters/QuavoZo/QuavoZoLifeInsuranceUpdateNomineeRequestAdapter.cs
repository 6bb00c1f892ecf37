using BelteZo.Api.Base;
using QuavoZoLifeInsuranceUpdateNomineeRequestModel = BelteZo.Models.QuavoZo.LifeInsuranceUpdateNomineeRequestQuavoZo;
using QuavoZoLifeInsuranceUpdateNomineeRequestDto = BelteZo.Api.Dtos.QuavoZo.LifeInsuranceUpdateNomineeRequestQuavoZoDto;

namespace BelteZo.Api.Adapters.QuavoZo;

public class QuavoZoLifeInsuranceUpdateNomineeRequestAdapter: AdapterBase<QuavoZoLifeInsuranceUpdateNomineeRequestModel, QuavoZoLifeInsuranceUpdateNomineeRequestDto>
{
    public override QuavoZoLifeInsuranceUpdateNomineeRequestDto? Adapt(QuavoZoLifeInsuranceUpdateNomineeRequestModel? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new QuavoZoLifeInsuranceUpdateNomineeRequestDto
               {
                   CountryCode = dto.countryCode,
                   Name = dto.name,
                   PhoneNumber = dto.phoneNumber,
                   RelationshipTypeId = dto.relationshipTypeId
               };
    }
}
