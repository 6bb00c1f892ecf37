/*
 * Builds the add-biller request DTO from the AddBillerPostRequest model. It copies the nickname
 * and the provider and category ids, and converts the entered input fields with
 * InputFieldsAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class AddBillerAdapter : AdapterBase<AddBillerPostRequestDto, AddBillerPostRequest>
    {
        public override AddBillerPostRequestDto Adapt(AddBillerPostRequest model)
        {
            if (model == null)
            {
                 return null;
            }

                   var inputFieldsAdapter = new InputFieldsAdapter();

            // The model's InputFields becomes the DTO's InputsFields. A null model returns null
            // before any member is read.
            return new AddBillerPostRequestDto {
                NickName = model.NickName,
                ProviderId = model.ProviderId,
                CategoryId = model.CategoryId,
                InputsFields = inputFieldsAdapter.Adapt(model.InputFields)
            };
        }
    }
}
