/*
 * Turns a product detail DTO into BNPLProductDetail, renaming IsHighlight to IsHighlighted. It
 * does so only when both the name and the value hold non-whitespace text.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Models.BNPL;

namespace BelteZo.Api.Adapters.BNPL
{
    public class BNPLProductDetailAdapter : AdapterBase<BNPLProductDetailDto, BNPLProductDetail>
    {
        public override BNPLProductDetail Adapt(BNPLProductDetailDto dto)
        {
            // Through ?., a null DTO reads as blank, so it also returns null. For example,
            // FieldName "Color" with FieldValue " " gives null as well.
            bool hasName = !string.IsNullOrWhiteSpace(dto?.FieldName);
            bool hasValue = !string.IsNullOrWhiteSpace(dto?.FieldValue);

            if (!hasName || !hasValue)
            {
                return null;
            }

            return new BNPLProductDetail
            {
                Name = dto.FieldName,
                Value = dto.FieldValue,
                IsHighlighted = dto.IsHighlight
            };
        }
    }
}
