namespace BelteZo.Models.Consts
{
    /// <summary>
    /// How a validation rule shows in a list: passed, failed, or failed and marked to stand out.
    /// </summary>
    public enum ValidatorStates
    {
        Invalid,
        Valid,
        Highlight
    }
}
