/*
 * A label with its colour given as a hex code string.
 */
namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class TagDto
    {
        public string Label { get; set; }

        public string HexCode { get; set; }
    }
}
