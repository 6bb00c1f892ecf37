/*
 * Pairs a numeric CorporateId with a string CitizenId.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.SalaryAdvance
{
    public class SalaryAdvanceEligibilityRequest
    {
        public long CorporateId { get; set; }
        public string CitizenId { get; set; }
    }
}
