/*
 * The fee for a salary advance, returned with a response code and description.
 */
namespace BelteZo.Models.SalaryAdvance
{
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class SalaryAdvanceFee
    {
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
        public decimal Fee { get; set; }
    }
}
