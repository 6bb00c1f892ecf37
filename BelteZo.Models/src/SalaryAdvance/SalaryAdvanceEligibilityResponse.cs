/*
 * A salary advance eligibility result: response code and text, first-time and eligibility flags,
 * minimum and maximum loan amounts, next eligible month, limit reached amount and earned salary
 * days. It also carries videos and fee margin details.
 */
namespace BelteZo.Models.SalaryAdvance
{
    using System.Collections.Generic;

    public class SalaryAdvanceEligibilityResponse
    {
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
        public bool IsFirstTimeUser { get; set; }
        public bool IsUserEligible { get; set; }
        public decimal MinLoanAmount { get; set; }
        public decimal MaxLoanAmount { get; set; }
        /// <summary>
        /// Kept as a string, not a date, so any date logic must parse it first.
        /// </summary>
        public string NextEligibleLoanMonth { get; set; }
        public bool IsEligibleForEthicalLending { get; set; }
        public decimal LimitReachedAmount { get; set; }
        public int EarnedSalaryDays { get; set; }
        public IReadOnlyList<VideoDetails> Video { get; set; }

        public IReadOnlyList<FeeMarginDetails> FeeMargin { get; set; }
    }
}
