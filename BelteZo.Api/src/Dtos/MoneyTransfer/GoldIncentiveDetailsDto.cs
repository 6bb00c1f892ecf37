/*
 * Defines three raffle types: the details type holds the user's ticket, the raffle date and the
 * last winner, built from the ticket and winner types below. All dates are plain strings, not
 * DateTime values.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class GoldIncentiveDetailsDto
    {
        public GoldTicketDto Ticket { get; set; }
        public string RaffleDate { get; set; }
        public GoldRaffleWinnerInfoDto LastWinner { get; set; }
    }

    public class GoldTicketDto
    {
        public string Number { get; set; }
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
    }

    public class GoldRaffleWinnerInfoDto
    {
        public string ImageUrl { get; set; }
        public string LastRaffleDate { get; set; }
        public string NameAndTicketNumber { get; set; }
    }
}
