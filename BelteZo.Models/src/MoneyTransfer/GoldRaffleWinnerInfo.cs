namespace BelteZo.Models.MoneyTransfer
{
    public class GoldRaffleWinnerInfo
    {
        /// <summary>
        /// An image link only; the name and ticket number come combined in NameAndTicketNumber.
        /// </summary>
        public string ImageUrl { get; set; }
        public string LastRaffleDate { get; set; }
        public string NameAndTicketNumber { get; set; }
    }
}
