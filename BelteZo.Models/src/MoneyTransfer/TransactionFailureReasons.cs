namespace BelteZo.Models.MoneyTransfer
{
	/// <summary>
	/// Numbering is implicit from None = 0, so reordering members shifts their numbers.
	/// </summary>
	public enum TransactionFailureReasons
	{
		None,
		InvalidBeneficiaryAccountNumber,
		InvalidBeneficiaryName,
		/// <summary>
		/// The member is spelled Ifsc here, while the message key
		/// MoneyTransferUserMessages.UM_InvalidIfsCode uses Ifs. Matching them by name would not
		/// line up.
		/// </summary>
		InvalidIfscCode,
	}
}
