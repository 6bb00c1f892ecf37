namespace BelteZo.Models.HR
{
    /// <summary>
    /// Whether the user's employer subscribes to the HR services (leave requests, payslips), as
    /// reported to analytics; ApiError when the check failed.
    /// </summary>
    public enum HRSubscriptionStatus
    {
        ApiError,
        Subscribed,
        NotSubscribed
    }
}
