/*
 * String codes that card security checks are compared against, such as Ok, Blocked, InvalidPin and
 * PinVerified.
 */
namespace BelteZo.Models.Consts
{
    public static class CardSecurityResponseCodes
    {
        public const string Ok = "Ok";

        public const string BlockedTooManyFailedAttempts = "BlockedTooManyFailedAttempts";

        public const string MissingCredentials = "MissingCredentials";

        public const string InvalidCard = "InvalidCard";

        public const string IncorrectCvc2 = "IncorrectCvc2";

        public const string Error = "Error";

        public const string Blocked = "Blocked";

        public const string InvalidPin = "InvalidPin";

        public const string PinVerified = "PinVerified";

        /// <summary>
        /// Verified, Eligible and InvalidCombination are static fields rather than constants, so
        /// they cannot serve as switch case labels.
        /// </summary>
        public static string Verified = "Verified";

        public static string Eligible = "Eligible";

        public static string InvalidCombination = "InvalidCombination";

    }
}
