using BelteZo.Models.Api;
using System.Collections.Generic;

namespace BelteZo.Models.EWA
{
    /// <summary>
    /// Eligibility result. A requested amount is expected to lie between MinLoanAmount and
    /// MaxLoanAmount. LimitReachedAmount and EarnedSalaryDays are sent as given, not computed here.
    /// </summary>
    public class EWAEligibilityResponse
    {
        /// <summary>
        /// Gets or sets the response code.
        /// </summary>
        /// <value>The response code.</value>
        public string ResponseCode { get; set; }

        /// <summary>
        /// Gets or sets the response description.
        /// </summary>
        /// <value>The response description.</value>
        public string ResponseDescription { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is first time user.
        /// </summary>
        /// <value><c>true</c> if this instance is first time user; otherwise, <c>false</c>.</value>
        public bool IsFirstTimeUser { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is user eligible.
        /// </summary>
        /// <value><c>true</c> if this instance is user eligible; otherwise, <c>false</c>.</value>
        public bool IsUserEligible { get; set; }

        /// <summary>
        /// Gets or sets the minimum loan amount.
        /// </summary>
        /// <value>The minimum loan amount.</value>
        public decimal MinLoanAmount { get; set; }

        /// <summary>
        /// Gets or sets the maximum loan amount.
        /// </summary>
        /// <value>The maximum loan amount.</value>
        public decimal MaxLoanAmount { get; set; }

        /// <summary>
        /// Gets or sets the limit reached amount.
        /// </summary>
        /// <value>The limit reached amount.</value>
        public decimal LimitReachedAmount { get; set; }

        /// <summary>
        /// Gets or sets the earned salary days.
        /// </summary>
        /// <value>The earned salary days.</value>
        public int EarnedSalaryDays { get; set; }
        /// <summary>
        /// Gets or sets the video.
        /// </summary>
        /// <value>The video.</value>
        public IReadOnlyList<VideoDetails> Video { get; set; }  
    }
}
