/*
 * Carries the whole profile the app receives for a user: identity, document and profile statuses,
 * card and PIN state, corporate details, feature flags, video links, experiment groups and screen
 * flows. Dates of birth, registration and ID expiry arrive as text, while the PIN block end and
 * the transfer incentive expiries are nullable DateTime values.
 */
using System;
using System.Collections.Generic;
using BelteZo.Api.Dtos.UserProfile;
using BelteZo.Models.Consts;

namespace BelteZo.Api.Dtos
{
    /// <summary>
    /// The user's profile as the server sends it; the referral fields are flat here and grouped
    /// into ReferralProgram on the model.
    /// </summary>
    public class UserProfileDto
    {
        public string Id { get; set; }
        public string PhoneNumber { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Nationality { get; set; }
        public string Email { get; set; }
        public string DeviceToken { get; set; }
        /// <summary>
        /// Profile status as text; the EWA eligibility check compares it case-insensitively with
        /// "Created", "Missing" and "Pending".
        /// </summary>
        public string RmtProfileStatus { get; set; }
        /// <summary>
        /// Status text such as "Valid", "ValidUpdatable", "Validating", "Expired" or "Missing";
        /// only "Missing", "Expired" and "ValidUpdatable" let the user send a new ID.
        /// </summary>
        public string EmiratesIdStatus { get; set; }
        public bool HasMoneyTransferTransactions { get; set; }
        public bool RequiresPasswordReset { get; set; }
        public string CitizenId { get; set; }
        public bool HasInternationalMobileRechargeTransactions { get; set; }
        public bool HasLocalMobileRechargeTransactions { get; set; }
        public CardPlasticType CardPlasticType { get; set; }
        public DateTime? AtmPinBlockEndDate { get; set; }
        public bool AtmPinPopupEnabled { get; set; }
        public string CorporateName { get; set; }
        public string CorporateId { get; set; }
        public string EmployeeId { get; set; }
        /// <summary>
        /// Kept as text rather than DateTime, unlike the nullable date fields further down.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string RegistrationDate { get; set; }
        public string EmiratesIdExpiryDate { get; set; }
        public bool HasMoneyTransferBeneficiary { get; set; }
        public string MoneyTransferVideoURL { get; set; }
        public string MoneyTransferVideoThumbnailURL { get; set; }
        public string BillPaymentVideoURL { get; set; }
        public string BillPaymentVideoThumbnailURL { get; set; }
        public string ReferralCode { get; set; }
        public int ReferralCount { get; set; }
        public bool RewardedForReferral { get; set; }
        public string ReferralProgramVideoURL { get; set; }
        public string ReferralProgramVideoThumbnailURL { get; set; }
        /// <summary>
        /// A "Valid" passport counts as valid identification even when the Emirates ID is not
        /// valid.
        /// </summary>
        public string PassportStatus { get; set; }
        public bool IsVerified { get; set; }
        public string LabourCardId { get; set; }
        public bool ShowQuickActions { get; set; }
        public bool IsEligibleForBnpl { get; set; }
        public bool EligibleForUnemploymentInsurance { get; set; }
        public string DeviceId { get; set; }
        /// <summary>
        /// Nullable, so an absent fee stays distinct from a fee of zero.
        /// </summary>
        public decimal? MoneyTransferFees { get; set; }
        public string EhRatesAreBetterVideoURL { get; set; }
        public string EhRatesAreBetterThumbnailURL { get; set; }
        public string Role { get; set; }
        public string PartnerLogoUrl { get; set; }
        /// <summary>
        /// Experiments grouped by feature; each one carries its group code, calls to action and
        /// media.
        /// </summary>
        public IReadOnlyList<ExperimentGroupDto> ExperimentGroups { get; set; }
        public string LoginVideoUrl { get; set; }
        public int MoneyTransferTransactionsCount { get; set; }
        public DateTime? RmtProfileSentDateTime { get; set; }
        /// <summary>
        /// Screen flows the server asks the app to run, each tied to a feature; a mutable List,
        /// unlike the read-only experiment groups.
        /// </summary>
        public List<UIActionDto> UIActions { get; set; }
        public int MTInternationalBeneficiaryCount { get; set; }
        public DateTime? FreeTransferExpiryDate { get; set; }
        public DateTime? MtGoldIncentiveExpiryDate { get; set; }
    }
}
