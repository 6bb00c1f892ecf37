/*
 * Request body for a card statement: an email address, a start and end date, and an application
 * id.
 */
using System;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api
{
    [Preserve(AllMembers = true)]
    public class CardStatementRequest
    {
        public string Email { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int ApplicationId { get; set; }
    }
}
