using BelteZo.Api.Base;
using QuavoZoLifeInsuranceAddNomineeRequestDto = BelteZo.Api.Dtos.QuavoZo.LifeInsuranceAddNomineeRequestQuavoZoDto;
using QuavoZoLifeInsuranceAddNomineeRequestModel = BelteZo.Models.QuavoZo.LifeInsuranceAddNomineeRequestQuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

public class QuavoZoLifeInsuranceAddNomineeRequestAdapter: AdapterBase<QuavoZoLifeInsuranceAddNomineeRequestModel, QuavoZoLifeInsuranceAddNomineeRequestDto>
{
    /// <summary>
    /// Despite the parameter name, this takes the app model and builds the outgoing nominee request
    /// DTO.
    /// </summary>
    public override QuavoZoLifeInsuranceAddNomineeRequestDto? Adapt(QuavoZoLifeInsuranceAddNomineeRequestModel? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new QuavoZoLifeInsuranceAddNomineeRequestDto
               {
                   RelationshipTypeId = dto.RelationshipTypeId,
                   CountryCode = dto.CountryCode,
                   Name = dto.Name,
                   PhoneNumber = dto.PhoneNumber
               };
    }
}
