/*
 * Returns a registration status string together with a terms and conditions link.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class RegistrationStatusResponse
    {
        public string Status { get; set; }
        public string TermsAndConditionsLink { get; set; }
    }
}
