/*
 * Copies one QuavoZo benefit's id, title, subtitle, price, display order and summary title and
 * subtitle from its DTO into ValuePropsBenefit. ValuePropsDataAdapter runs its Benefits through
 * this adapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Models.QuavoZo;


namespace BelteZo.Api.Adapters.QuavoZo
{
    public class ValuePropsBenefitsAdapter : AdapterBase<ValuePropsBenefitDto, ValuePropsBenefit>
    {
        public override ValuePropsBenefit Adapt(ValuePropsBenefitDto dto)
        {
            if (dto == null)
                return null;

            return new ValuePropsBenefit
            {
                BenefitId = dto.BenefitId,
                Title = dto.Title,
                Subtitle = dto.Subtitle,
                Price = dto.Price,
                DisplayOrder = dto.DisplayOrder,
                SummaryTitle=dto.SummaryTitle,
                SummarySubtitle=dto.SummarySubtitle
            };
        }
    }
}
