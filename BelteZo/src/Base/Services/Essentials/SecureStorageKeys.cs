/*
 * Central list of key names for secure storage; each value comes from nameof, so the string equals
 * the constant's own identifier.
 */
using BelteZo.Models.Consts;

namespace BelteZo.Base.Services.Essentials
{
    /// <summary>
    /// Keys are plain strings with no type attached; whichever getter or setter is used decides how
    /// the stored value is read.
    /// </summary>
    public static class SecureStorageKeys
    {
        /// <summary>
        /// Because nameof ties the key text to the identifier, renaming any constant here also
        /// changes the stored key, and values saved under the old name are no longer found.
        /// </summary>
        public const string VeltalixConnectToken = nameof(VeltalixConnectToken);
        public const string Username = nameof(Username);
        public const string UserId = nameof(UserId);
        public const string UserProfile = nameof(UserProfile);
        public const string SalaryAdvanceRequirementsTutorial = nameof(SalaryAdvanceRequirementsTutorial);
        public const string AppLanguage = nameof(AppLanguage);
        public const string VideoLanguage = nameof(VideoLanguage);
        public const string IsLanguageSelected = nameof(IsLanguageSelected);
        public const string IsBiometricLoginEnabled = nameof(IsBiometricLoginEnabled);
        public const string IsUserPersonalDevice = nameof(IsUserPersonalDevice);
        public const string CacheVersion = nameof(CacheVersion);
        public const string CacheSettings = nameof(CacheSettings);
        public const string CardBalance = nameof(CardBalance);
        public const string DashboardSections = nameof(DashboardSections);
        public const string BiometricLoginPermissionPrompt = nameof(BiometricLoginPermissionPrompt);
        public const string CarouselCardSections = nameof(CarouselCardSections);
        /// <summary>
        /// DeviceId and UniqueDeviceId are distinct strings and name separate storage entries;
        /// neither reads the other's value.
        /// </summary>
        public const string DeviceId = nameof(DeviceId);
        public const string IsMTGuidedWalkthroughDone = nameof(IsMTGuidedWalkthroughDone);
        public const string LoyaltyDetails = nameof(LoyaltyDetails);
        public const string LoginExperimentVideoUrls = nameof(LoginExperimentVideoUrls);
        public const string LoginVideoWatchedTimeStamp = nameof(LoginVideoWatchedTimeStamp);
        public const string IsMTGoldIncentiveVideoWatched = nameof(IsMTGoldIncentiveVideoWatched);
        public const string UniqueDeviceId = nameof(UniqueDeviceId);
        public const string LoginCount = nameof(LoginCount);
        public const string MobileRechargeLoginVideoCount = nameof(MobileRechargeLoginVideoCount);
    }
}
