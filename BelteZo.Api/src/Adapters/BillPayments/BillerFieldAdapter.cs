/*
 * Copies a biller input field's id, name, description, data type and length limits from its DTO
 * into BillerField. IsPhoneNumber is derived from the field name.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class BillerFieldAdapter : AdapterBase<BillerFieldDto, BillerField>
    {
        public override BillerField Adapt(BillerFieldDto dto)
        {
            if (dto == null)
                return null;

            // IsPhoneNumber takes the result of StringsHelpers.EqualsCI comparing Name with
            // "Mobile Number". Every other member is a direct copy.
            return new BillerField
            {
                FieldId = dto.FieldId,
                Name = dto.Name,
                Description = dto.Description,
                DataType = dto.DataType,
                MinLength = dto.MinLength,
                MaxLength = dto.MaxLength,
                IsPhoneNumber = BelteZo.Base.Services.Helpers.StringsHelpers.EqualsCI(dto.Name, "Mobile Number")
            };
        }
    }
}
