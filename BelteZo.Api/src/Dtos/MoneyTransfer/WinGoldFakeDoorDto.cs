/*
 * Flattens raffle data into strings: the user's ticket, the raffle date, and the last winner's
 * name and ticket.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class WinGoldFakeDoorDto
    {
        public string TicketNumber { get; set; }
        public string RaffleDate { get; set; }
        public string LastWinnerName { get; set; }
        public string LastWinnerTicketNumber { get; set; }
    }
}
