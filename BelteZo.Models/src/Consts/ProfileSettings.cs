namespace BelteZo.Models.Consts
{
    /// <summary>
    /// The entries of the profile menu; the profile screen builds its list from these and routes
    /// each to its feature.
    /// </summary>
    public enum ProfileSettings
    {
        AtmPin,
        BlockCard,
        ChangeLanguage,
        RequestLeave,
        ViewPayslip,
        OnlinePurchaseLimits,
        ChangeMobileNumber,
        ChangePassword,
        AddEmail,
        UpdateEmail,
        UpdateEmiratesId,
        ManageSubscriptions,
        EditBeneficiaries,
        ReferralProgram,
        FeesAndCharges,
        ProvideFeedback,
        DeleteAccount,
        MyDetails,
        MyDependents,
        AddressOnFile,
        MembershipTierDetails,
        FaceIdTouchId,
        Nationality,
        NetworkFeesRates,
        ActiveSessions,
        PreferredCurrency,
        DeviceInformation
    }
}
