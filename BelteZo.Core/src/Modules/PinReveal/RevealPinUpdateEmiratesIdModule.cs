/*
 * Registers with the container the view models for an identity update inside the PIN reveal flow:
 * front and back ID photo screens with their camera and help views, a user data check, selfie
 * capture and confirmation, a requirements screen and a final congratulations screen.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.Camera;
using BelteZo.Core.Modules.SignUp;

namespace BelteZo.Core.Modules.PinReveal
{
    public class RevealPinUpdateEmiratesIdModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            // This is the one registration this module adds beyond those in
            // UpdateEmiratesIdModule.
            container.RegisterScope<PrepareSignUpViewModel>();
            container.RegisterScope<IdPhotoFrontViewModel>();
            container.RegisterScope<IdPhotoHelpViewModel>();
            container.RegisterScope<CameraFrontViewModel>();
            container.RegisterScope<IdPhotoBackViewModel>();
            container.RegisterScope<CameraBackViewModel>();
            container.RegisterScope<CheckUserDataViewModel>();
            container.RegisterScope<SelfieViewModel>();
            container.RegisterScope<SelfieHelpViewModel>();
            container.RegisterScope<CameraSelfieViewModel>();
            container.RegisterScope<SelfieConfirmationViewModel>();

            container.RegisterScope<IdRequirementsViewModel>();

            // Congratulations Screen
            container.RegisterScope<CongratulationsViewModel>();
        }
    }
}
