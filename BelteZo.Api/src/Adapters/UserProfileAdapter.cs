/*
 * Builds the UserProfile model from a UserProfileDto. Most fields are copied one to one, every
 * video, thumbnail and logo link goes through Escape(true), and the nested parts (referral
 * program, experiment groups, UI actions) are built by their own adapters. After mapping, a blank
 * Role is replaced by a default, so any profile returned has a non-blank Role.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters
{
    public class UserProfileAdapter : AdapterBase<UserProfileDto, UserProfile>
    {
        public override UserProfile Adapt(UserProfileDto dto)
        {
            // A null DTO returns null before the Role default applies, so a null profile has no
            // Role at all.
            if (dto == null)
            {
                return null;
            }

            // The referral program is built from this same dto rather than from a sub-object, so
            // ReferralProgramAdapter reads its fields straight off the profile DTO.
            // ExperimentGroups is adapted only when the DTO has them, and a null value stays null.
            // IsEligibleForUnemploymentInsurance comes from the DTO's
            // EligibleForUnemploymentInsurance, the one eligibility flag whose name differs
            // between the two sides.
            UserProfile userProfile = new UserProfile
            {
                Id = dto.Id,
                PhoneNumber = dto.PhoneNumber,
                FirstName = dto.FirstName,
                LastName = dto.LastName,
                Nationality = dto.Nationality,
                Email = dto.Email,
                DeviceToken = dto.DeviceToken,
                RmtProfileStatus = dto.RmtProfileStatus,
                EmiratesIdStatus = dto.EmiratesIdStatus,
                HasMoneyTransferTransactions = dto.HasMoneyTransferTransactions,
                RequiresPasswordReset = dto.RequiresPasswordReset,
                CitizenId = dto.CitizenId,
                HasInternationalMobileRechargeTransactions = dto.HasInternationalMobileRechargeTransactions,
                HasLocalMobileRechargeTransactions = dto.HasLocalMobileRechargeTransactions,
                CardPlasticType = dto.CardPlasticType,
                AtmPinBlockEndDate = dto.AtmPinBlockEndDate,
                AtmPinPopupEnabled = dto.AtmPinPopupEnabled,
                CorporateName = dto.CorporateName,
                CorporateId = dto.CorporateId,
                EmployeeId = dto.EmployeeId,
                DateOfBirth = dto.DateOfBirth,
                RegistrationDate = dto.RegistrationDate,
                EmiratesIdExpiryDate = dto.EmiratesIdExpiryDate,
                HasMoneyTransferBeneficiary = dto.HasMoneyTransferBeneficiary,
                MoneyTransferVideoURL = dto.MoneyTransferVideoURL.Escape(true),
                MoneyTransferVideoThumbnailURL = dto.MoneyTransferVideoThumbnailURL.Escape(true),
                ReferralProgram = new ReferralProgramAdapter().Adapt(dto),
                BillPaymentVideoURL = dto.BillPaymentVideoURL.Escape(true),
                BillPaymentVideoThumbnailURL = dto.BillPaymentVideoThumbnailURL.Escape(true),
                PassportStatus = dto.PassportStatus,
                IsVerified = dto.IsVerified,
                LabourCardId = dto.LabourCardId,
                ShowQuickActions = dto.ShowQuickActions,
                IsEligibleForBnpl = dto.IsEligibleForBnpl,
                IsEligibleForUnemploymentInsurance = dto.EligibleForUnemploymentInsurance,
                DeviceId = dto.DeviceId,
                MoneyTransferFees = dto.MoneyTransferFees,
                EhRatesAreBetterVideoURL = dto.EhRatesAreBetterVideoURL.Escape(true),
                EhRatesAreBetterThumbnailURL = dto.EhRatesAreBetterThumbnailURL.Escape(true),
                Role = dto.Role,
                PartnerLogoUrl = dto.PartnerLogoUrl.Escape(true),
                ExperimentGroups = dto.ExperimentGroups == null ? null : new  ExperimentGroupAdapter().Adapt(dto.ExperimentGroups),
                LoginVideoUrl = dto.LoginVideoUrl.Escape(true),
                MoneyTransferTransactionsCount = dto.MoneyTransferTransactionsCount,
                RmtProfileSentDateTime = dto.RmtProfileSentDateTime,
                UIActions = new UIActionsAdapter().Adapt(dto.UIActions),
                MTInternationalBeneficiaryCount = dto.MTInternationalBeneficiaryCount,
                FreeTransferExpiryDate = dto.FreeTransferExpiryDate,
                MtGoldIncentiveExpiryDate = dto.MtGoldIncentiveExpiryDate
            };

            // A null, empty or whitespace-only Role, such as "  ", becomes "DirectUser"; any other
            // value is kept as sent.
            if (string.IsNullOrWhiteSpace(userProfile.Role))
            {
                userProfile.Role = "DirectUser";
            }

            return userProfile;
        }
    }
}
