/*
 * Carries only a ticket number for the gold incentive.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class GoldIncentiveTicketInfo
    {
        public string TicketNumber { get; set; }
    }
}
