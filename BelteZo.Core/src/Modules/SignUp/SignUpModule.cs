/*
 * Registers the sign-up view models with the container, one RegisterScope call each. The list
 * covers every screen of the flow: card entry, phone and OTP checks, password, terms, ID photos
 * front and back with their camera and help screens, user data check, selfie screens, and the
 * final onboarding and security alert screens.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.Camera;

namespace BelteZo.Core.Modules.SignUp
{
    public class SignUpModule : ModuleBase
    {
        /// <summary>
        /// Each screen needs an entry here to be registered. Adding a new sign-up screen means
        /// adding its RegisterScope call.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<PrepareSignUpViewModel>();

            container.RegisterScope<SelectCardTypeViewModel>();

            container.RegisterScope<CardNumberV2ViewModel>();

            container.RegisterScope<PhoneNumberViewModel>();

            container.RegisterScope<OTPCodeViewModel>();

            container.RegisterScope<NewPasswordViewModel>();

            container.RegisterScope<TermsAndConditionsViewModel>();

            container.RegisterScope<IdPhotoFrontViewModel>();

            container.RegisterScope<IdPhotoHelpViewModel>();

            container.RegisterScope<CameraFrontViewModel>();

            container.RegisterScope<CameraFrontConfirmationViewModel>();

            container.RegisterScope<IdPhotoBackViewModel>();

            container.RegisterScope<CameraBackViewModel>();

            container.RegisterScope<CheckUserDataViewModel>();

            container.RegisterScope<SelfieViewModel>();

            container.RegisterScope<SelfieHelpViewModel>();

            container.RegisterScope<CameraSelfieViewModel>();

            container.RegisterScope<SelfieConfirmationViewModel>();

            container.RegisterScope<IdRequirementsViewModel>();

            container.RegisterScope<CongratulationsViewModel>();

            container.RegisterScope<OnboardingViewModel>();

            container.RegisterScope<SecurityAlertSubscriptionViewModel>();
        }
    }
}
