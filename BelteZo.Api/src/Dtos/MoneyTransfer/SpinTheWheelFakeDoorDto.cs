/*
 * Holds an image link, title and description for a display card.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class SpinTheWheelFakeDoorDto
    {
        public string ImageUrl { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
