/*
 * Carries one flag reporting whether a submitted card number passed validation.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.Card
{
    [Preserve(AllMembers = true)]
    public class ValidateCardNumberResponseDto
    {
        public bool IsValid { get; set; }
    }
}
