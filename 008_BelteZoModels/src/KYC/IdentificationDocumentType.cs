namespace BelteZo.Models.KYC
{
    /// <summary>
    /// Kind of identity document the KYC flow handles. The name is sent as is in data extraction URLs.
    /// </summary>
    public enum IdentificationDocumentType
    {
        None,
        Undefined,
        Unknown,
        EmiratesId,
        EmiratesID,
        EmiratesID1,
        Emirates,
        Emirates_Id,
        EMIRATES_ID,
        EID,
        ResidentEmiratesId,
        EmiratesIdFront,
        EidBack,
        ID,
        IdCard,
        Passport,
        Visa
    }
}
