/*
 * Copies one phone number country entry from its DTO into PhoneNumberCountryData, with no
 * conversion. The entry holds its Code and Code3 values, ISD code, name, default and popular
 * flags, and display order.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo
{
    public class PhoneNumberCountryDataAdapter : AdapterBase<PhoneNumberCountryDataDto, PhoneNumberCountryData>
    {
        public override PhoneNumberCountryData Adapt(PhoneNumberCountryDataDto dto)
        {
            if (dto == null)
                return null;

            return new PhoneNumberCountryData
            {
                Code = dto.Code,
                Code3 = dto.Code3,
                IsdCode = dto.IsdCode,
                Name= dto.Name,
                IsDefault= dto.IsDefault,
                IsPopular=dto.IsPopular,
                DisplayOrder= dto.DisplayOrder
            };
        }
    }
}
