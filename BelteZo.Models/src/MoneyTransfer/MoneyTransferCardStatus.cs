/*
 * Card states for transfers. Normal is 0, so an unset value reads as Normal.
 */
namespace BelteZo.Models.MoneyTransfer
{
	public enum MoneyTransferCardStatus
	{
		Normal = 0,
		FirstTransfer = 1,
		Failed = 2,		
	}
}
