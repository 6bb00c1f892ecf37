/*
 * Exposes two string constants, Control and Variant, each equal to its own name.
 */
namespace BelteZo.Models.MoneyTransfer
{
    public static class MoneyTransferUxExperimentGroupCodes
    {
        public const string Control = "Control";
        public const string Variant = "Variant";
    }
}
