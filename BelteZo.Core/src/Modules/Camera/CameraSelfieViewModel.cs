/*
 * Selfie camera step that leaves capture and navigation checks to CameraViewModelBase and differs
 * only in its navigation key and its fixed next page.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Identification;
using BelteZo.Core.Services.SignUp;
using BelteZo.Models;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules.Camera;

public class CameraSelfieViewModel : CameraViewModelBase
{
    public override string NavigationKey => NavigationKeys.CameraSelfie;

    /// <summary>
    /// The IIdentificationService argument, named usersService here, fills the base class's
    /// identification-service slot.
    /// </summary>
    public CameraSelfieViewModel(ITaskManagerFactory taskManagerFactory,
        INavigationService navigationService,
        ISignUpService signupService,
        IPermissionsService permissionsService,
        IDialogService dialogService,
        IIdentificationService usersService) :
        base(taskManagerFactory,
            navigationService,
            permissionsService,
            signupService,
            usersService,
            dialogService)
    {
    }

    /// <summary>
    /// destinationKey is ignored, so every selfie goes to the selfie confirmation page through the
    /// base navigation.
    /// </summary>
    protected override Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
    {
        return base.NavigateNextAsync(NavigationKeys.SelfieConfirmation, cancellationToken);
    }
}
