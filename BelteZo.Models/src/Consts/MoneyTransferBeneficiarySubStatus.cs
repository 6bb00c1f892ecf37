/*
 * Beneficiary sub-status strings: checking the beneficiary, or waiting for RMT profile creation.
 */
namespace BelteZo.Models.Consts
{
	public class MoneyTransferBeneficiarySubStatus
	{
		public const string CheckingBeneficiary = "CheckingBeneficiary";
		public const string WaitingForRMTProfileCreation = "WaitingForRMTProfileCreation";
	}
}
