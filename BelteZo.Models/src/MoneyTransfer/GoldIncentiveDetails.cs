/*
 * Gold raffle data: a ticket, the raffle date and the last winner.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class GoldIncentiveDetails
    {
        public GoldTicket Ticket { get; set; }

        public string RaffleDate { get; set; }

        public GoldRaffleWinnerInfo LastWinner { get; set; }
    }
}
