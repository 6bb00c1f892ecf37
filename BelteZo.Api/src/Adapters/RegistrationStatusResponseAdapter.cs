/*
 * Copies Status and TermsAndConditionsLink from a registration status DTO into the
 * RegistrationStatusResponse model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class RegistrationStatusResponseAdapter : AdapterBase<RegistrationStatusResponseDto, RegistrationStatusResponse>
    {
        public override RegistrationStatusResponse Adapt(RegistrationStatusResponseDto dto)
        {
            // A null DTO returns null, so no response object is created.
            if (dto == null)
            {
                return null;
            }

            return new RegistrationStatusResponse
            {
                Status = dto.Status,
                TermsAndConditionsLink = dto.TermsAndConditionsLink
            };
        }
    }
}
