namespace BelteZo.Models.CardRenewal
{
    /// <summary>
    /// The renewal state DashboardInfoCard.Priority names: the card has expired, the new card is
    /// not yet active, or its expiry is coming up.
    /// </summary>
    public enum CardRenewalStatus
    {
        Expired,
        Inactive,
        Projected
    }
}
