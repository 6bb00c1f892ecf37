/*
 * Maps GoldIncentiveTicketInfoDto onto GoldIncentiveTicketInfo by copying its single TicketNumber
 * field.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Base;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class GoldIncentiveTicketInfoAdapter : AdapterBase<GoldIncentiveTicketInfoDto, GoldIncentiveTicketInfo>
    {
        public override GoldIncentiveTicketInfo Adapt(GoldIncentiveTicketInfoDto dto)
        {
            // A null DTO returns null rather than a model with an empty ticket number.
            if (dto == null)
            {
                return null;
            }
            GoldIncentiveTicketInfo model = new GoldIncentiveTicketInfo();

            model.TicketNumber = dto.TicketNumber;

            return model;
        }
    }
}
