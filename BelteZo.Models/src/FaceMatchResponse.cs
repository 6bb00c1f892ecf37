/*
 * Reports a face match as a verified flag, a message and a decimal match percentage, plus two
 * service reference strings. The ideal-match flag is stored on its own and is not computed from
 * the percentage.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class FaceMatchResponse
    {
        public bool Verified { get; set; }
        public string Message { get; set; }
        public decimal MatchPercentage { get; set; }
        public bool IsIdealMatchPercentage { get; set; }
        public string ServiceReference { get; set; }
        public string ServiceReferenceId { get; set; }
    }
}
