namespace BelteZo.Models.Consts
{
    /// <summary>
    /// State of a bill payment amount package; no member is read or set anywhere yet.
    /// </summary>
    public enum BillPaymentsAmountState
    {
    }
}
