namespace BelteZo.Models
{
    /// <summary>
    /// What a one-time code confirms; each name is the text kept in
    /// NavigationServiceParameters.OTPReason for that confirmation.
    /// </summary>
    public enum ConfirmationModalType
    {
        SalaryAdvance,
        DirectTransferBeneficiary,
        BillPayment,
        DeviceBinding
    }
}
