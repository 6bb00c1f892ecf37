/*
 * Identifies a leave type by integer id and display name.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.HR.LeaveManagement
{
    [Preserve(AllMembers = true)]
    public class LeaveTypeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
