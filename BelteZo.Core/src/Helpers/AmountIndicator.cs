/*
 * Four amount indicator modes; None, at 0, is the default value.
 */
namespace BelteZo.Core.Helpers
{
    public enum AmountIndicator
    {
        None,
        Positive,
        Negative,
        Always
    }
}
