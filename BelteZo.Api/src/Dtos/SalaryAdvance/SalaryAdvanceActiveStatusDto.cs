/*
 * Holds a single flag for whether salary advance is active.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SalaryAdvance
{
    public class SalaryAdvanceActiveStatusDto
    {
        public bool Status { get; set; }
    }
}
