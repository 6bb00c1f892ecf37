/*
 * A gold raffle ticket: its number plus a name and phone number.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class GoldTicket
    {
        public string Number { get; set; }

        public string Name { get; set; }

        public string PhoneNumber { get; set; }
    }
}
