using System;
using System.Collections.Generic;
using BelteZo.Models;
using BelteZo.Models.Configurations;
using Xamarin.Essentials;

namespace BelteZo.Base.Services.Helpers
{
    /// <summary>
    /// App-wide state shared by the screens and services. Values live for the whole process until
    /// something sets them again.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// Set by the platform at start-up (Application.OnCreate).
        /// </summary>
        public static DevicePlatform DevicePlatform { get; set; }

        /// <summary>
        /// Start of .NET's Unix epoch in UTC, to turn millisecond timestamps from the server into
        /// elapsed time.
        /// </summary>
        public static readonly DateTime UtcEpocDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Seconds a video may buffer before the screen gives up on it; remote configuration may
        /// change it at sign-in.
        /// </summary>
        public static int MAX_VIDEO_BUFFER_TIME_IN_SEC { get; set; } = 10;

        /// <summary>
        /// The marketing platform a deep link came from, sent with analytics events.
        /// </summary>
        public static string MarketingPlatformName { get; set; }

        public static DateTime MainMenuItemClickTimestamp { get; set; }

        /// <summary>
        /// While true, card balance and transactions may be read from the cache; set back to false
        /// after a payment so the next read comes from the server.
        /// </summary>
        public static bool IsCardBalanceCacheEnabled { get; set; }

        public static bool IsCardTransactionsCacheEnabled { get; set; }

        /// <summary>
        /// Set when beneficiaries changed, so the next list read skips the cache.
        /// </summary>
        public static bool IsMTBeneficiariesForceRefreshRequired { get; set; }

        /// <summary>
        /// Exchange-house users see five onboarding slides, every other role six.
        /// </summary>
        public static int GetOnboardingScreensCount()
        {
            return StringsHelpers.EqualsCI(NavigationServiceParameters.Configuration.UserRole, "ExchangeHouseUser") ? 5 : 6;
        }

        /// <summary>
        /// Which guided-walkthrough tips of the money transfer flow were shown.
        /// </summary>
        public static class GuidedWalkthrough
        {
            public static bool IsInGwWithoutBannerExperiment { get; set; }
            public static bool IsShownInMTMainScreen { get; set; }
            public static bool IsShownInSelectMethodScreen { get; set; }
            public static bool IsShownInSelectOptionScreen { get; set; }
            public static bool IsShownInSelectBankScreen { get; set; }
            public static bool IsShownInSelectBankBranchScreen { get; set; }
            public static bool IsShownInIfscScreen { get; set; }
            public static bool IsShownInAccountNumberScreen { get; set; }
            public static bool IsShownInPersonalDetailsScreen { get; set; }
            public static bool IsShownInReviewScreen { get; set; }
            public static bool IsShownInSendMoneyScreen { get; set; }
            public static bool IsShownInSummaryScreen { get; set; }
        }

        /// <summary>
        /// Money transfer experiments and flags read at sign-in.
        /// </summary>
        public static class MoneyTransfer
        {
            public static DateTime? AddBeneficiaryStartTime { get; set; }
            public static bool IsFreeTransferExpiryEnabled { get; set; }
            public static string FreeTransferExpiryExperimentGroup { get; set; }
            public static DateTime? FreeTransferExpiryDate { get; set; }
            public static bool IsGoldIncentiveEnabled { get; set; }
            public static string GoldIncentiveExperimentGroup { get; set; }
            public static DateTime? GoldIncentiveExpiryDate { get; set; }
            public static bool WUComplianceChangesEnabled { get; set; }
        }

        public static class QuavoZoGlobals
        {
            /// <summary>
            /// Id of the membership entry the subscriptions list adds for QuavoZo.
            /// </summary>
            public const string QuavoZoSubscriptionName = "QuavoZo";

            public static bool IsGetQuavoZoDetailsCacheEnabled { get; set; }
        }

        /// <summary>
        /// Error codes the server returns for QuavoZo requests.
        /// </summary>
        public static class QuavoZoErrors
        {
            public const string C3_DEV_C3P_MEMBERSHIP_DID_NOT_END_YET = nameof(C3_DEV_C3P_MEMBERSHIP_DID_NOT_END_YET);
            public const string C3_DEV_C3P_INSURANCE_NOMINEE_ALREADY_EXISTS = nameof(C3_DEV_C3P_INSURANCE_NOMINEE_ALREADY_EXISTS);
            public const string C3_DEV_C3P_INSURANCE_NOMINEE_PHONE_NUMBER_NOT_FOUND = nameof(C3_DEV_C3P_INSURANCE_NOMINEE_PHONE_NUMBER_NOT_FOUND);
        }

        public static class UserRoles
        {
            /// <summary>
            /// The bottom navigation of the signed-in user's role, in display order; null until
            /// loaded.
            /// </summary>
            public static List<MainMenuItem> BottomNavigationItems { get; set; }
        }
    }
}
