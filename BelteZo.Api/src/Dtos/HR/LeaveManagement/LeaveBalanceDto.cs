/*
 * Pairs a leave type, read from the "type" key, with its remaining balance as a float.
 */
using Newtonsoft.Json;

using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.HR.LeaveManagement
{
    [Preserve(AllMembers = true)]
    public class LeaveBalanceDto
    {
        [JsonProperty("type")]
        public LeaveTypeDto LeaveType { get; set; }
        public float Balance { get; set; }
    }
}
