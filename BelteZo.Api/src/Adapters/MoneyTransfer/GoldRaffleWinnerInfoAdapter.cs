/*
 * Maps the raffle winner DTO onto GoldRaffleWinnerInfo, copying the image URL, the last raffle
 * date and the combined name-and-ticket text. GoldIncentiveDetailsAdapter calls it for LastWinner.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Api.Base;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class GoldRaffleWinnerInfoAdapter : AdapterBase<GoldRaffleWinnerInfoDto, GoldRaffleWinnerInfo>
    {
        public override GoldRaffleWinnerInfo Adapt(GoldRaffleWinnerInfoDto dto)
        {
            if (dto == null)
            {
                // A null DTO yields null, not an empty winner.
                return null;
            }
            GoldRaffleWinnerInfo model = new GoldRaffleWinnerInfo();

            model.ImageUrl = dto.ImageUrl;
            model.LastRaffleDate = dto.LastRaffleDate;
            model.NameAndTicketNumber = dto.NameAndTicketNumber;

            return model;
        }
    }
}
