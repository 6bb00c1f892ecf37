/*
 * Constant path strings for in-app deep links, grouped by feature; each group has a lowercase Root
 * beginning with a slash, and some add sub-paths built by appending to it.
 */
namespace BelteZo.Base.Services.Helpers
{
    public static class DeepLinks
    {
        /// <summary>
        /// Held as a char; the path constants below write their slashes literally rather than using
        /// this value.
        /// </summary>
        public const char PathSeparator = '/';

        public static class AtmPinReveal
        {
            public const string Root = "/pinreveal";
        }

        public static class BillPayments
        {
            public const string Root = "/billpayments";
            /// <summary>
            /// Sub-paths are built at compile time by concatenation, so Status becomes
            /// "/billpayments/status" and follows any change to Root.
            /// </summary>
            public const string Status = Root + "/status";
        }

        public static class QuavoZo
        {
            public const string Root = "/quavozo";
            /// <summary>
            /// These paths use mixed case and do not start with Root, so they differ from
            /// "/quavozo" unless matching ignores case; changing Root does not affect them.
            /// </summary>
            public const string Onboarding = "/QuavoZo/Onboarding";
            public const string LifeInsurance = "/QuavoZo/LifeInsurance";
            public const string LifeInsuranceOnBoardingVideo = "/QuavoZo/LifeInsuranceOnBoardingVideo";
        }

        public static class Donations
        {
            public const string Root = "/donations";
        }

        /// <summary>
        /// Class names such as EWA, HR, ILOE, KYC and NOL are uppercase while their Root values
        /// stay lowercase.
        /// </summary>
        public static class EWA
        {
            public const string Root = "/ewa";
        }

        public static class HR
        {
            public const string Root = "/hr";
        }

        public static class Home
        {
            public const string Root = "/home";
        }

        public static class ILOE
        {
            public const string Root = "/iloe";
        }

        public static class KYC
        {
            public const string Root = "/kyc";
        }

        public static class MobileRecharge
        {
            public const string Root = "/mobilerecharge";
            /// <summary>
            /// Likewise Myself resolves to "/mobilerecharge/myself".
            /// </summary>
            public const string Myself = Root + "/myself";
        }

        public static class MoneyTransfer
        {
            public const string Root = "/moneytransfer";
            /// <summary>
            /// These three resolve to "/moneytransfer/beneficiary", "/moneytransfer/c3toc3" and
            /// "/moneytransfer/referralprogram".
            /// </summary>
            public const string Beneficiary = Root + "/beneficiary";
            public const string C3ToC3 = Root + "/c3toc3";
            public const string ReferralProgram = Root + "/referralprogram";
        }

        public static class NOL
        {
            public const string Root = "/nol";
            /// <summary>
            /// Status here is "/nol/status", the same final segment as BillPayments.Status, so the
            /// two differ only by their Root.
            /// </summary>
            public const string Status = Root + "/status";
        }

        public static class Profile
        {
            public const string Root = "/profile";
        }

        public static class SalaryAdvance
        {
            public const string Root = "/salaryadvance";
        }

        public static class SecurityAlerts
        {
            public const string Root = "/securityalerts";
        }

        public static class SpendPolicies
        {
            public const string Root = "/spendpolicies";
        }

        /// <summary>
        /// Groups with only Root, like this one, expose a single path with no sub-paths.
        /// </summary>
        public static class Transactions
        {
            public const string Root = "/transactions";
        }
    }
}
