/*
 * String constants that name each wizard flow, shared by screens that branch on the current flow.
 */
namespace BelteZo.Models
{
    /// <summary>
    /// Names of the wizard flows kept in NavigationServiceParameters.WizardFlow. Each value equals
    /// its member's name, the same text the screens compare as a literal.
    /// </summary>
    public static class WizardFlow
    {
        /// <summary>
        /// nameof yields the bare member name, so renaming a member changes its value and no longer
        /// matches the screens that compare the literal text.
        /// </summary>
        public const string SignUp = nameof(SignUp);
        public const string ForgotPassword = nameof(ForgotPassword);
        public const string ChangePassword = nameof(ChangePassword);
        public const string ChangeMobileNumber = nameof(ChangeMobileNumber);
        public const string AppUnblock = nameof(AppUnblock);
        public const string DeviceBinding = nameof(DeviceBinding);
        /// <summary>
        /// PinReveal and PinRevealUpdateEmiratesId are distinct strings, so an equality check for
        /// one never matches the other.
        /// </summary>
        public const string PinReveal = nameof(PinReveal);
        public const string PinRevealUpdateEmiratesId = nameof(PinRevealUpdateEmiratesId);
        public const string ActivateNewCard = nameof(ActivateNewCard);
        public const string UpdateEmiratesId = nameof(UpdateEmiratesId);
        /// <summary>
        /// IloeUpdateEmiratesId is likewise a separate value from UpdateEmiratesId.
        /// </summary>
        public const string IloeUpdateEmiratesId = nameof(IloeUpdateEmiratesId);
        public const string UpdateEmiratesIdDuringMTWithRmtStatusMissing = nameof(UpdateEmiratesIdDuringMTWithRmtStatusMissing);
        /// <summary>
        /// This constant only names the flow; it checks no day count itself.
        /// </summary>
        public const string RMTProfileStatusPendingLessThan3Days = nameof(RMTProfileStatusPendingLessThan3Days);
        public const string NavigateToMTStatusForMissingOrPendingRmtStatusProfiles = nameof(NavigateToMTStatusForMissingOrPendingRmtStatusProfiles);
        public const string MoneyTransfer = nameof(MoneyTransfer);
        public const string ILOE = nameof(ILOE);
        public const string UnSubscribeQuavoZo = nameof(UnSubscribeQuavoZo);
        public const string ValuePropsQuavoZo = nameof(ValuePropsQuavoZo);
        public const string C3ToC3AddBeneficiary = nameof(C3ToC3AddBeneficiary);
    }
}
