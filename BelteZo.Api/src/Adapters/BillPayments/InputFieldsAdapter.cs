/*
 * Turns one InputsFieldsRequest model, holding a field id and its entered value, into
 * InputFieldRequestDto. AddBillerAdapter uses it to build the request DTO's InputsFields.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class InputFieldsAdapter : AdapterBase<InputFieldRequestDto, InputsFieldsRequest>
    {
        public override InputFieldRequestDto Adapt(InputsFieldsRequest model)
        {
            if (model == null)
            {
                 return null;
            }

             return new InputFieldRequestDto {
                FieldId = model.FieldId,
                FieldValue = model.FieldValue
             };
        }
    }
}
