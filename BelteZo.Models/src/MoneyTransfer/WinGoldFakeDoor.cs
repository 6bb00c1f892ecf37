/*
 * Flat gold raffle data: ticket number, raffle date, and the last winner's name and ticket number
 * as separate strings.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class WinGoldFakeDoor
    {
        public string TicketNumber { get; set; }

        public string RaffleDate { get; set; }

        public string LastWinnerName { get; set; }

        public string LastWinnerTicketNumber { get; set; }
    }
}
