/*
 * Defines plain data carriers for API payloads: a decimal amount paired with a currency string,
 * and a user profile holding identity, status, eligibility flags, media links and counters.
 * UserProfile also exposes role-name constants, a static Current slot shared by all readers, and
 * GetFullName, which builds a display name from the two name fields. No member validates or links
 * its values, so every property keeps whatever is assigned to it.
 */
using System;
using System.Collections.Generic;
using BelteZo.Models.Attributes;
using BelteZo.Models.Consts;

namespace BelteZo.Models.Api
{
    /// <summary>
    /// Amount and Currency are set independently, so nothing stops an amount from carrying a null
    /// or empty currency.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class TransactionAmount
    {
        public decimal Amount { get; set; }
        public string Currency { get; set; }
    }

    [Preserve(AllMembers = true)]
    public class UserProfile
    {
        /// <summary>
        /// Role names compared against the Role string; a rename here must match the values the
        /// server sends.
        /// </summary>
        public static class Roles
        {
            public const string ExchangeHouseUser = "ExchangeHouseUser";
            public const string DirectUser = "DirectUser";
        }

        /// <summary>
        /// Process-wide mutable slot for the signed-in profile; it is null until some caller
        /// assigns it, and every reader shares it.
        /// </summary>
        public static UserProfile Current { get; set; }
        /// <summary>
        /// No property has an initializer, so strings and lists start as null and value types start
        /// at their defaults; readers should expect null for any field that was never assigned.
        /// </summary>
        public string CitizenId { get; set; }
        public string DeviceToken { get; set; }
        public string Email { get; set; }
        public string EmiratesIdStatus { get; set; }
        public string FirstName { get; set; }
        public bool HasInternationalMobileRechargeTransactions { get; set; }
        public bool HasLocalMobileRechargeTransactions { get; set; }
        public bool HasMoneyTransferTransactions { get; set; }
        public string Id { get; set; }
        public string LastName { get; set; }
        public string Nationality { get; set; }
        public string PhoneNumber { get; set; }
        public bool RequiresPasswordReset { get; set; }
        public string RmtProfileStatus { get; set; }
        public bool AtmPinPopupEnabled { get; set; }
        /// <summary>
        /// Nullable dates let null mean no value, kept apart from DateTime.MinValue.
        /// </summary>
        public DateTime? AtmPinBlockEndDate { get; set; }
        public CardPlasticType CardPlasticType { get; set; }
        public string CorporateName { get; set; }
        public string CorporateId { get; set; }
        public string EmployeeId { get; set; }
        public string DateOfBirth { get; set; }
        public string RegistrationDate { get; set; }
        public string EmiratesIdExpiryDate { get; set; }
        public bool HasMoneyTransferBeneficiary { get; set; }
        public string MoneyTransferVideoURL { get; set; }
        public string MoneyTransferVideoThumbnailURL { get; set; }
        public string BillPaymentVideoURL { get; set; }
        public string BillPaymentVideoThumbnailURL { get; set; }
        public ReferralProgram ReferralProgram { get; set; }
        public string PassportStatus { get; set; }
        public bool IsVerified { get; set; }
        public string DraraRixLanguage { get; set; }

        /// <summary>
        /// For example, FirstName " Ana " and LastName null give "Ana " before
        /// ModelHelpers.RemoveExcessWhiteSpace is applied, and two null names give a single space.
        /// </summary>
        public string GetFullName()
        {
            // Both names are trimmed and nulls become empty before joining, so a missing first or
            // last name leaves only a stray space for the helper to collapse.
            var fullName = (this.FirstName?.Trim() ?? string.Empty) + " " + (this.LastName?.Trim() ?? string.Empty);
            return ModelHelpers.RemoveExcessWhiteSpace(fullName);
        }

        public string LabourCardId { get; set; }
        public string DeviceId { get; set; }
        public string EhRatesAreBetterVideoURL { get; set; }
        public string EhRatesAreBetterThumbnailURL { get; set; }
        public bool IsEligibleForBnpl { get; set; }
        
        public bool ShowQuickActions { get; set; }
        public bool IsEligibleForUnemploymentInsurance { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from a fee of zero.
        /// </summary>
        public decimal? MoneyTransferFees { get; set; }
        public IReadOnlyList<ExperimentGroup> ExperimentGroups { get; set; }
        public string LoginVideoUrl { get; set; }
        /// <summary>
        /// Role is a free string, so values other than the two Roles constants are kept as they
        /// are.
        /// </summary>
        public string Role { get; set; }
        public string PartnerLogoUrl { get; set; }
        public int MoneyTransferTransactionsCount { get; set; }
        public DateTime? RmtProfileSentDateTime { get; set; }
        /// <summary>
        /// Unlike the read-only lists beside it, this list can be modified in place by any holder
        /// of the profile.
        /// </summary>
        public List<UIAction> UIActions { get; set; }
        public int MTInternationalBeneficiaryCount { get; set; }
        public DateTime? FreeTransferExpiryDate { get; set; }
        public DateTime? MtGoldIncentiveExpiryDate { get; set; }
        public IReadOnlyList<SocialProofing> SocialProofing { get; set; }
    }
}
