/*
 * Describes one leave entry: type name, start and end dates, duration and status.
 */
using Newtonsoft.Json;

using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.HR.LeaveManagement
{
    [Preserve(AllMembers = true)]
    public class LeaveDto
    {
        [JsonProperty("typeName")]
        public string TypeName { get; set; }

        /// <summary>
        /// Dates stay as strings; no parsing or format check happens here.
        /// </summary>
        [JsonProperty("startDate")]
        public string StartDate { get; set; }

        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        public int Duration { get; set; }
        public string Status { get; set; }
    }
}
