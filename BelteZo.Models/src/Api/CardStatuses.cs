/*
 * Card status names kept as string constants, each equal to its own member name.
 */
namespace BelteZo.Models.Api
{
    /// <summary>
    /// The card statuses CardBalanceDetails.CardStatus carries.
    /// </summary>
    public static class CardStatuses
    {
        /// <summary>
        /// nameof gives "Active" here, so renaming a member changes the text it matches.
        /// </summary>
        public const string Active = nameof(Active);
        public const string Blocked = nameof(Blocked);
        public const string HardBlocked = nameof(HardBlocked);
        public const string Issued = nameof(Issued);
        public const string Validating = nameof(Validating);
    }
}
