/*
 * Profile property names in the monitoring models. Each value comes from nameof, so it equals its
 * identifier exactly, case included. Because the values are const they are inlined into callers,
 * and a renamed property reaches those callers only after they are rebuilt. Stored or sent data
 * that uses an old name will no longer match.
 */
namespace BelteZo.Models.Monitoring
{
	public static class EvvaDorUserProfileProperties
	{
		public const string BalanceEnquirySubscription = nameof(BalanceEnquirySubscription);
		public const string C3Id = nameof(C3Id);
		public const string DeviceToken = nameof(DeviceToken);
		public const string Email = nameof(Email);
		public const string EmiratesIdStatus = nameof(EmiratesIdStatus);
		public const string FirstName = nameof(FirstName);
		/// <summary>
		/// Name is a key separate from FirstName and LastName. Nothing in this class derives one
		/// from the others.
		/// </summary>
		public const string Name = nameof(Name);
		public const string HasInternationalMobileRechargeTransactions = nameof(HasInternationalMobileRechargeTransactions);
		public const string HasLocalMobileRechargeTransactions = nameof(HasLocalMobileRechargeTransactions);
		/// <summary>
		/// Each product has its own Has key. HasMoneyTransferBeneficiary and
		/// HasBillPaymentsTransactions sit further down, not next to these.
		/// </summary>
		public const string HasMoneyTransferTransactions = nameof(HasMoneyTransferTransactions);
		public const string Identity = nameof(Identity);
		public const string LastName = nameof(LastName);
		public const string LoyaltyCounter = nameof(LoyaltyCounter);
		public const string Nationality = nameof(Nationality);
		public const string Phone = nameof(Phone);
		public const string RequiresPasswordReset = nameof(RequiresPasswordReset);
		public const string RmtProfileStatus = nameof(RmtProfileStatus);
		public const string SalaryAlertsSubscription = nameof(SalaryAlertsSubscription);
		public const string SecurityAlertsSubscription = nameof(SecurityAlertsSubscription);
		public const string CorporateName = nameof(CorporateName);
		public const string CorporateId = nameof(CorporateId);
		public const string EmployeeId = nameof(EmployeeId);
		public const string DateOfBirth = nameof(DateOfBirth);
		public const string RegistrationDate = nameof(RegistrationDate);
		/// <summary>
		/// This key writes ID in capitals, while EmiratesIdStatus uses Id. Since each value is its
		/// identifier, the two keys differ in case in their strings as well.
		/// </summary>
		public const string EmiratesIDExpiryDate = nameof(EmiratesIDExpiryDate);
		public const string HasMoneyTransferBeneficiary = nameof(HasMoneyTransferBeneficiary);
		public const string PassportStatus = nameof(PassportStatus);
		public const string IsVerified = nameof(IsVerified);
		public const string HasBillPaymentsTransactions = nameof(HasBillPaymentsTransactions);
		public const string DraraRixLanguage = nameof(DraraRixLanguage);
		public const string HRSubscriptionStatus = nameof(HRSubscriptionStatus);
		public const string LabourCardId = nameof(LabourCardId);
		public const string BiometricsStatus = nameof(BiometricsStatus);
		public const string IsEligibleForBnpl = nameof(IsEligibleForBnpl);
        public const string Role = nameof(Role);
		public const string QuavoZoSubscription = nameof(QuavoZoSubscription);
		public const string QuavoZoUserCancelledSubscription = nameof(QuavoZoUserCancelledSubscription);
	}
}
