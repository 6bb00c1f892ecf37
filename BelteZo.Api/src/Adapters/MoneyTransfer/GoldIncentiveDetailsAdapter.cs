/*
 * Builds GoldIncentiveDetails from its DTO by copying RaffleDate and handing the two nested
 * objects to GoldRaffleWinnerInfoAdapter and GoldTicketAdapter.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Base;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class GoldIncentiveDetailsAdapter : AdapterBase<GoldIncentiveDetailsDto, GoldIncentiveDetails>
    {
        public override GoldIncentiveDetails Adapt(GoldIncentiveDetailsDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            GoldIncentiveDetails model = new GoldIncentiveDetails();

            // Each nested adapter returns null for a null member, so a missing winner or ticket
            // stays null here.
            model.LastWinner = new GoldRaffleWinnerInfoAdapter().Adapt(dto.LastWinner);
            model.RaffleDate = dto.RaffleDate;
            model.Ticket = new GoldTicketAdapter().Adapt(dto.Ticket);

            return model;
        }
    }
}
