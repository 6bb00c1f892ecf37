/*
 * Carries the dashboard middle navigation's quick action items as a read-only list, with a flag
 * saying whether the section is active.
 */
namespace BelteZo.Models.DashboardMiddleNav
{
    using System.Collections.Generic;

    using BelteZo.Models.Attributes;
    using BelteZo.Models.QuickActions;

    [Preserve(AllMembers = true)]
    public class QuickActionResponse
    {
        public IReadOnlyList<QuickActionItem> QuickActions { get; set; }
        public bool IsActive { get; set; }
    }
}
