namespace BelteZo.Models.Consts
{
    /// <summary>
    /// Why the identification (KYC) flow runs; None when no flow set it. Update runs in a session
    /// verified by OTP (sign-up, PIN reveal) and goes through the sign-up service with the OTP and
    /// phone number; New (no document on file) and Renewal (the document on file is replaced) run
    /// for a signed-in user through the identification service.
    /// </summary>
    public enum IdentificationUpdateMode
    {
        None,
        New,
        Update,
        Renewal,
        UpgradeFromDryAccount
    }
}
