/*
 * A label paired with a hex code string, attached to corridor methods.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public class Tag
    {
        public string Label { get; set; }

        public string HexCode { get; set; }
    }
}
