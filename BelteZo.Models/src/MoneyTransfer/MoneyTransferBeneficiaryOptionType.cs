namespace BelteZo.Models.MoneyTransfer
{
    /// <summary>
    /// The ways offered to add a beneficiary: an international transfer, or a direct transfer
    /// through Western Union.
    /// </summary>
    public enum MoneyTransferBeneficiaryOptionType
    {
        International,
        WuDirect
    }
}
