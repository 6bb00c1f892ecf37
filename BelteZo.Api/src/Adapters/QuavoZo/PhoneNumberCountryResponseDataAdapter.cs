/*
 * Wraps a phone-number country response. Successful and Error are copied, and Data is handed to
 * PhoneNumberCountryDataAdapter, created inline for this call.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo
{
    public class PhoneNumberCountryResponseDataAdapter : AdapterBase<PhoneNumberCountryResponseDto, PhoneNumberCountryResponse>
    {
        public override PhoneNumberCountryResponse Adapt(PhoneNumberCountryResponseDto dto)
        {
            if (dto == null)
                return null;

            return new PhoneNumberCountryResponse
            {
                Error = dto.Error,
                Data = new PhoneNumberCountryDataAdapter().Adapt(dto.Data),
                Successful = dto.Successful
            };
        }
    }
}
