/*
 * Returns a card's serial number together with a free-text result string.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.Card
{
    [Preserve(AllMembers = true)]
    public class CardDetailsDto
    {
        public string SerialNumber { get; set; }
        public string Result { get; set; }
    }
}
