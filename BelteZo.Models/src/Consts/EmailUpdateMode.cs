namespace BelteZo.Models.Consts
{
    /// <summary>
    /// Why the email screen is shown; None when no flow set it. Signup is the sign-up step (skip
    /// allowed, no going back); Add and Update come from the profile; Verification follows an
    /// Emirates ID update that failed too often; ExistingCard is sign-up without an ID.
    /// </summary>
    public enum EmailUpdateMode
    {
        None,
        Add,
        Update,
        Signup,
        Verification,
        ExistingCard
    }
}
