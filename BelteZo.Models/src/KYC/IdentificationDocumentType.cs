namespace BelteZo.Models.KYC
{
    /// <summary>
    /// Kind of identity document the KYC flow handles; Unknown when none is chosen. The name is
    /// sent as is in data extraction URLs.
    /// </summary>
    public enum IdentificationDocumentType
    {
        Unknown,
        EmiratesId,
        Passport
    }
}
