using System;

namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// Asks for the card statement of a period to be sent to an email address.
    /// </summary>
    public class CardStatementRequestDto
    {
        public int ApplicationId { get; set; }
        public string UserId { get; set; }
        public string Email { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
