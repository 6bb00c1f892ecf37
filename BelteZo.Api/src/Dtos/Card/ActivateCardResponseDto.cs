/*
 * Carries one flag reporting whether the card ended up activated.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.Card
{
    [Preserve(AllMembers = true)]
    public class ActivateCardResponseDto
    {
        public bool IsActivated { get; set; }
    }
}
