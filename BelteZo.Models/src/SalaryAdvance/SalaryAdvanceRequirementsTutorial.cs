/*
 * Says whether to show the tutorial for a given user id.
 */
namespace BelteZo.Models.SalaryAdvance
{
    public class SalaryAdvanceRequirementsTutorial
    {
        public string UserId { get; set; }
        public bool ShowTutorial { get; set; }
    }
}
