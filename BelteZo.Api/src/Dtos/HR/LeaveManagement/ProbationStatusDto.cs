/*
 * Reports whether the user is in probation and whether their department does not exist, as two
 * independent flags.
 */
using Newtonsoft.Json;

using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.HR.LeaveManagement
{
    [Preserve(AllMembers = true)]
    public class ProbationStatusDto
    {
        [JsonProperty("isInProbation")]
        public bool IsInProbation { get; set; }

        [JsonProperty("departmentNotExists")]
        public bool DepartmentNotExists { get; set; }
    }
}
