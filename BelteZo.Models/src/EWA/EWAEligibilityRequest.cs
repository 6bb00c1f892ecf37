using System;

namespace BelteZo.Models.EWA
{
    /// <summary>
    /// Eligibility check for a salary advance. CitizenId is sent empty and filled in on the server
    /// side from the logged-in user.
    /// </summary>
    public class EWAEligibilityRequest
    {
        /// <summary>
        /// Gets or sets the corporate identifier.
        /// </summary>
        /// <value>The corporate identifier.</value>
        public long CorporateId { get; set; }

        /// <summary>
        /// Gets or sets the citizen identifier.
        ///  Mobile should send a Emoty String
        ///  BFF needs to fill it with the logged in user ID
        /// </summary>
        /// <value>The citizen identifier.</value>
        public string CitizenId { get; set; }

    }
}
