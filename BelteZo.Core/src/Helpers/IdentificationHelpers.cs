using System.Globalization;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.Api;

namespace BelteZo.Core.Helpers
{
    /// <summary>
    /// Reads the user's identification documents from the status texts the profile carries
    /// ("Valid", "ValidUpdatable", "Validating", "Expired", "Missing").
    /// </summary>
    public static class IdentificationHelpers
    {
        /// <summary>
        /// A valid Emirates ID (updatable or not) or a valid passport; this says nothing of
        /// whether the bank has verified the user yet (UserProfile.IsVerified).
        /// </summary>
        public static bool IsIdentificationValid(UserProfile userProfile)
        {
            return userProfile != null &&
                   (userProfile.EmiratesIdStatus.EqualsCI("Valid") ||
                    userProfile.EmiratesIdStatus.EqualsCI("ValidUpdatable") ||
                    userProfile.PassportStatus.EqualsCI("Valid"));
        }

        /// <summary>
        /// A submitted Emirates ID or passport still being checked.
        /// </summary>
        public static bool IsUserIdValidating(UserProfile userProfile)
        {
            return userProfile != null &&
                   (userProfile.EmiratesIdStatus.EqualsCI("Validating") ||
                    userProfile.PassportStatus.EqualsCI("Validating"));
        }

        /// <summary>
        /// The user may send a new Emirates ID when none is on file, it has expired, or the valid
        /// one may be replaced; not while one is being checked.
        /// </summary>
        public static bool CanUpdateEmiratesId(string emiratesIdStatus)
        {
            return emiratesIdStatus.EqualsCI("Missing") ||
                   emiratesIdStatus.EqualsCI("Expired") ||
                   emiratesIdStatus.EqualsCI("ValidUpdatable");
        }

        /// <summary>
        /// A name read from an identity document, in title case ("JOHN DOE" gives "John Doe").
        /// </summary>
        public static string GetFormattedName(string name)
        {
            return name.ToTitleCase();
        }

        /// <summary>
        /// A date read from an identity document as dd/MM/yyyy; text that is no date is shown as read.
        /// </summary>
        public static string GetFormattedDate(string date)
        {
            return DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.None, out var value)
                ? value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture)
                : date;
        }
    }
}
