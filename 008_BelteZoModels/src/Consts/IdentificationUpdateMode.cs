namespace BelteZo.Models.Consts
{
    /// <summary>
    /// Why the identification (KYC) flow runs; None when no flow set it.
    /// </summary>
    public enum IdentificationUpdateMode
    {
        None,
        New,
        Add,
        ADD_NEW,
        NewIdentification,
        CreateDocument,
        AddEidNumber,
        Update,
        UPDATE_EXISTING,
        UpdateDocument,
        UpdateDetailsOnly,
        UpdateEidNumber,
        UpdateEmiratesId,
        UpdateExpiredIdentification,
        RequiredUpdate,
        Renew,
        Renewal,
        ExpiredDocument,
        PoorQualityDocument,
        EmirateIdExpired,
        EmiratesId,
        EmiratesIdUpdate,
        UAEId,
        PassportUpdate,
        Passport2Passport,
        EmiratesId2EmiratesId,
        KYC,
        KYCCorporateOfficerValidation,
        RMT,
        EmiratesIdAndRMT,
        UpdateEmirateIdDuringMoneyTransfer,
        PinReveal,
        AtmPinCheck,
        AccountBlocked,
        iLoe,
        ForgetPassword,
        UpgradeFromDryAccount,
        Phone,
        Email,
        Reject
    }
}
