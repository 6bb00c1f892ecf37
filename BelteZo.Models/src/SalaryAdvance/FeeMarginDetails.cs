/*
 * Gives a fee for a range bounded by RangeFrom and RangeTo, all long values, plus an active flag.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.SalaryAdvance
{
    public class FeeMarginDetails
    {
        public long RangeFrom { get; set; }
        public long RangeTo { get; set; }
        public long Fee { get; set; }
        public bool IsActive { get; set; }
    }
}
