 /*
  * Copies a nominee's id, name, relationship type id, phone country code, phone number and policy
  * details from NomineeDetailsDto into NomineeDetails, with no conversion. A null input returns
  * null.
  */
 using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo
{
   public class NomineeDetailsAdapter : AdapterBase<NomineeDetailsDto, NomineeDetails>
    {
        public override NomineeDetails Adapt(NomineeDetailsDto dto)
        {
            if (dto == null)
                return null;

            return new NomineeDetails
            {
                Id = dto.Id,
                Name = dto.Name,
                RelationshipTypeId = dto.RelationshipTypeId,
                CountryCode = dto.CountryCode,
                PhoneNumber = dto.PhoneNumber,
                PolicyDetails=dto.PolicyDetails
            };
        }
    }
}
