namespace BelteZo.Droid.Core.MoneyTransfer
{
    /// <summary>
    /// Identifiers of the guided walkthrough steps, as the multimedia entries and the hint texts
    /// name them.
    /// </summary>
    public static class GuidedWalkthroughMultimediaIdentifiers
    {
        public const string AddBeneficiarySelectOption = "AddBeneficiary_SelectOption";
        public const string AddBeneficiarySearchBank = "AddBeneficiary_SearchBank";
        public const string AddBeneficiaryReview = "AddBeneficiary_Review";
    }
}
