/*
 * An active flag plus a SpendLimit, which stays null until it is set.
 */
namespace BelteZo.Models.SpendPolicies
{
    public class SpendPolicy
    {
        public bool IsActive { get; set; }

        public SpendLimit Limit { get; set; }
    }
}
