/*
 * Carries a response code and description like ApiResponseBase but does not inherit from it. It
 * also holds receipt and audio URLs and a read-only list of criteria.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.SalaryAdvance
{
    [Preserve(AllMembers = true)]
    public class SalaryAdvanceCriteria
    {
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
        public string ReceiptUrl { get; set; }
        public string AudioInstructionsUrl { get; set; }
        public IReadOnlyList<string> Criteria { get; set; }

    }
}
