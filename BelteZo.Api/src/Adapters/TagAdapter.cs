/*
 * Copies a money transfer tag's Label and HexCode from the DTO to the Tag model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters
{
    public class TagAdapter : AdapterBase<TagDto, Tag>
    {
        public override Tag Adapt(TagDto dto)
        {
            // Null input returns null, so the caller gets no tag at all.
            if (dto == null)
            {
                return null;
            }

            return new Tag
            {
                Label = dto.Label,
                HexCode = dto.HexCode
            };
        }
    }
}
