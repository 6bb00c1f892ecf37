/*
 * Copies a bill payment category's id, name and icon URL from its DTO into the Category model. A
 * null DTO gives null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BillPayments;
using BelteZo.Models.BillPayments;

namespace BelteZo.Api.Adapters.BillPayments
{
    public class CategoryAdapter : AdapterBase<CategoryDto, Category>
    {
        public override Category Adapt(CategoryDto dto)
        {
            if (dto == null)
                return null;

            return new Category
            {
                CategoryId = dto.CategoryId,
                CategoryName = dto.CategoryName,
                IconUrl = dto.IconUrl
            };
        }
    }
}
