namespace BelteZo.Models.Consts
{
    /// <summary>
    /// Why the email screen is shown; None when no flow set it.
    /// </summary>
    public enum EmailUpdateMode
    {
        None,
        Add,
        Update,
        UpdateEmail,
        SignUp,
        Signup,
        Verification,
        VerifyAndUpdate,
        ExistingCard,
        EmiratesIdUpdateStandAlone,
        IdentityRenewal
    }
}
