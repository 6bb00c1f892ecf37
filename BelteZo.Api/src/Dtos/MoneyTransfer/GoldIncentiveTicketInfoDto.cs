/*
 * Carries a single gold incentive ticket number as text.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class GoldIncentiveTicketInfoDto
    {
        public string TicketNumber { get; set; }
    }
}
