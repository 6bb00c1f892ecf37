/*
 * An image link, title and description for the spin-the-wheel screen.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class SpinTheWheelFakeDoor
    {
        public string ImageUrl { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }
    }
}
