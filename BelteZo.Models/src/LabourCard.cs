/*
 * Holds a single status string, and nothing here limits its values.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models
{
    [Preserve(AllMembers = true)]
    public class LabourCard
    {
        public string Status { get; set; }
    }
}
