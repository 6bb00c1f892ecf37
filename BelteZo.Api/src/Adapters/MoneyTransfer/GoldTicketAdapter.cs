/*
 * Maps GoldTicketDto onto GoldTicket by copying PhoneNumber, Name and Number.
 * GoldIncentiveDetailsAdapter calls it for the Ticket member, and a null input yields null.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Base;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class GoldTicketAdapter : AdapterBase<GoldTicketDto, GoldTicket>
    {
        public override GoldTicket Adapt(GoldTicketDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            GoldTicket model = new GoldTicket();

            model.PhoneNumber = dto.PhoneNumber;
            model.Name = dto.Name;
            model.Number = dto.Number;

            return model;
        }
    }
}
