/*
 * One lucky draw winner: icon, prize type id, name, ticket number, corporate name, residence
 * location and winning date as text.
 */
namespace BelteZo.Models.QuavoZo
{
    public class LuckyDrawWinnersDetails
    {
        public string ProfileIconUrl { get; set; }
        public int PrizeTypeId { get; set; }
        public string WinnerName { get; set; }
        public string TicketNumber { get; set; }
        public string CorporateName { get; set; }
        public string ResidenceLocation { get; set; }
        public string WinningDate { get; set; }
    }
}
