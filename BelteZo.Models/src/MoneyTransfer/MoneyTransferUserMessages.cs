/*
 * Keys for user-facing transfer messages. Each key gets its value from nameof, so UM_AccountFrozen
 * is the string "UM_AccountFrozen" and renaming a constant changes the key that any lookup must
 * hold. The keys are const, so their text is compiled into every caller. A changed value reaches
 * those callers only after they are rebuilt.
 */
namespace BelteZo.Models.MoneyTransfer
{
	public static class MoneyTransferUserMessages
	{
		/// <summary>
		/// Some keys have an _R twin below for the reversed outcome. The two lists are kept in
		/// step by hand.
		/// </summary>
		public const string UM_TransferStarted = nameof(UM_TransferStarted);
		public const string UM_SuccessfulTransfer = nameof(UM_SuccessfulTransfer);
		public const string UM_TransferPending = nameof(UM_TransferPending);
		public const string UM_WaitingForSuspiciousTransactionAuthorization = nameof(UM_WaitingForSuspiciousTransactionAuthorization);
		public const string UM_WaitingForCorrespondentBankAuthorization = nameof(UM_WaitingForCorrespondentBankAuthorization);
		/// <summary>
		/// UM_TransferFailed and UM_TransferFailedButWillBeReversed are two separate keys, and
		/// neither has an _R form. The will-be-reversed case is its own key, not a suffix.
		/// </summary>
		public const string UM_TransferFailed = nameof(UM_TransferFailed);
		public const string UM_TransferFailedButWillBeReversed = nameof(UM_TransferFailedButWillBeReversed);
		public const string UM_IncorrectPurposeCode = nameof(UM_IncorrectPurposeCode);
		public const string UM_TransferPendingReverse = nameof(UM_TransferPendingReverse);
		public const string UM_TransferFailedInsufficientFunds = nameof(UM_TransferFailedInsufficientFunds);
		public const string UM_InvalidBeneficiaryAccountNumber = nameof(UM_InvalidBeneficiaryAccountNumber);
		public const string UM_AccountFrozen = nameof(UM_AccountFrozen);
		public const string UM_InvalidIfsCode = nameof(UM_InvalidIfsCode);
		public const string UM_BeneficiaryAccountClosed = nameof(UM_BeneficiaryAccountClosed);
		public const string UM_InvalidBeneficiaryName = nameof(UM_InvalidBeneficiaryName);
		public const string UM_BeneficiaryBankDidNotRespond = nameof(UM_BeneficiaryBankDidNotRespond);
		public const string UM_StopPaymentDone = nameof(UM_StopPaymentDone);
		/// <summary>
		/// UM_TransferReversed_R is the only _R key with no plain twin. Each of the other eight
		/// pairs with a key above once the suffix is dropped.
		/// </summary>
		public const string UM_TransferReversed_R = nameof(UM_TransferReversed_R);
		public const string UM_IncorrectPurposeCode_R = nameof(UM_IncorrectPurposeCode_R);
		public const string UM_InvalidBeneficiaryAccountNumber_R = nameof(UM_InvalidBeneficiaryAccountNumber_R);
		public const string UM_AccountFrozen_R = nameof(UM_AccountFrozen_R);
		public const string UM_InvalidIfsCode_R = nameof(UM_InvalidIfsCode_R);
		public const string UM_BeneficiaryAccountClosed_R = nameof(UM_BeneficiaryAccountClosed_R);
		public const string UM_InvalidBeneficiaryName_R = nameof(UM_InvalidBeneficiaryName_R);
		public const string UM_BeneficiaryBankDidNotRespond_R = nameof(UM_BeneficiaryBankDidNotRespond_R);
		public const string UM_StopPaymentDone_R = nameof(UM_StopPaymentDone_R);
	}
}
