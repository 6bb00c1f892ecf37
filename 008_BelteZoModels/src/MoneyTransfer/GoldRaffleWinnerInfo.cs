namespace BelteZo.Models.MoneyTransfer
{
    public class GoldRaffleWinnerInfo
    {
        /// <summary>
        /// Name and ticket number are combined into one string.
        /// </summary>
        public string ImageUrl { get; set; }
        public string LastRaffleDate { get; set; }
        public string NameAndTicketNumber { get; set; }
    }
}
