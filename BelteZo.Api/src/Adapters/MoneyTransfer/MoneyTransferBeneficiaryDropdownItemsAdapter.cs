/*
 * Converts dropdown items in both directions between DropdownItemDto and DropdownItem, copying
 * DisplayValue and Id. The compiler picks the overload from the argument type.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Adapters.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferBeneficiaryDropdownItemsAdapter : AdapterBase<DropdownItemDto, DropdownItem>
    {
        public override DropdownItem Adapt(DropdownItemDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            BelteZo.Models.MoneyTransfer.DropdownItem model = new BelteZo.Models.MoneyTransfer.DropdownItem();

            model.DisplayValue = dto.DisplayValue;
            model.Id = dto.Id;

            return model;
        }

        /// <summary>
        /// This is the model-to-DTO direction. It mirrors the first overload, so a round trip keeps
        /// both fields, and a null input still gives null.
        /// </summary>
        public override DropdownItemDto Adapt(DropdownItem model)
        {
            if (model == null)
            {
                return null;
            }

            DropdownItemDto dto = new DropdownItemDto();

            dto.DisplayValue = model.DisplayValue;
            dto.Id = model.Id;

            return dto;
        }
    }
}
