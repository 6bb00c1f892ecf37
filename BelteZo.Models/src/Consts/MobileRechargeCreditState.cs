namespace BelteZo.Models.Consts
{
    /// <summary>
    /// State of one amount tile in a selectable grid of amounts (recharge credits, donation amounts).
    /// </summary>
    public enum MobileRechargeCreditState
    {
        Available,
        Unavailable,
        Selected
    }
}
