using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;

namespace BelteZo.Core.Modules.SignUp
{
    public class IdRequirementsViewModel : ViewModelBase
    {
        private readonly IPlatformService _platformService;

        /// <summary>
        /// Copy of the KYC finish key taken at start, so it survives the commands that null the
        /// shared parameter.
        /// </summary>
        private string _updateEmiratesIdDestinationKey;

        private List<IdentificationRequirement> _requirements;
        public List<IdentificationRequirement> Requirements
        {
            get => _requirements;
            // Set is used so that a new list replaces the bound value as a whole; the list itself
            // is never edited in place.
            private set => Set(ref _requirements, value);
        }

        public override string NavigationKey => "IdRequirements";

        public IAsyncCommand IDoNotHaveMyEmiratesIdCommand { get; }
        public IAsyncCommand NavigateCommand { get; }

        public IdRequirementsViewModel(ITaskManagerFactory taskManagerFactory,
                                       INavigationService navigationService,
                                       IPlatformService platformService) : base(taskManagerFactory, navigationService)
        {
            _platformService = platformService;

            IDoNotHaveMyEmiratesIdCommand = Command.Async(ExecuteDoNotHaveMyEmiratesIdCommandAsync);
            NavigateCommand = Command.Async(ExecuteNavigateCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // This read must come before any command runs, because ExecuteNavigateCommandAsync
            // nulls FinishDestinationKey and then still needs its old value.
            _updateEmiratesIdDestinationKey = NavigationServiceParameters.KYC.FinishDestinationKey;

            CanContinue = true;

            // Loaded after CanContinue is set, and only once per start, from the document type
            // already present in the parameters.
            LoadRequirements();
        }

        protected override string GetTitle()
        {
            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                    return LocalizationHelpers.GetString(nameof(Strings.KYC_IdRequirements_ToolbarTitle_NoEmiratesId));
                case IdentificationDocumentType.Passport:
                    return LocalizationHelpers.GetString(nameof(Strings.KYC_IdRequirements_ToolbarTitle_NoPassport));
                default:
                    return string.Empty;
            }
        }

        private async Task ExecuteDoNotHaveMyEmiratesIdCommandAsync()
        {
            // Flows not listed fall through the switch, and the command then does nothing.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "SignUp":
                {
                    // Clearing both keys stops the KYC steps that follow from jumping back to a
                    // destination set by an earlier flow.
                    NavigationServiceParameters.KYC.FinishDestinationKey = null;
                    NavigationServiceParameters.KYC.CancelDestinationKey = null;

                    // ExistingCard tells the Email step which variant of email update this is when
                    // sign-up continues without the document.
                    NavigationServiceParameters.EmailUpdateMode = EmailUpdateMode.ExistingCard;
                    await NavigateToAsync("Email");
                    break;
                }
                case "UpdateEmiratesId":
                {
                    await ExecuteNavigateCommandAsync();
                    break;
                }
                case "PinReveal":
                case "PinRevealUpdateEmiratesId":
                {
                    // The event is logged before either branch, so it is recorded whether the user
                    // chats or navigates.
                    EventTracker?.Log("atmpin_kyc_youwillneedyoureidto_dial", null);

                    var navigationOriginKey = NavigationServiceParameters.PinReveal.Origin;
                    // With no origin recorded there is no screen to return to, so the user is sent
                    // to a WhatsApp chat with a fixed number.
                    if (string.IsNullOrWhiteSpace(navigationOriginKey))
                    {
                        await _platformService.StartWhatsAppChatAsync("+971555000000");
                        await Task.CompletedTask;
                    }
                    else
                    {
                        // Login is never returned to directly. For example, an origin of "Login"
                        // navigates to "Dashboard", while an origin of "Settings" navigates to
                        // "Settings" unchanged.
                        if (navigationOriginKey == "Login")
                        {
                            navigationOriginKey = "Dashboard";
                        }
                        await NavigateToAsync(navigationOriginKey);
                    }
                    break;
                }
            }
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            return ExecuteGoBackCommandAsync();
        }

        private Task ExecuteNavigateCommandAsync()
        {
            // Clearing the keys here does not affect the destination chosen below, because that
            // value was captured in StartAsync.
            NavigationServiceParameters.KYC.FinishDestinationKey = null;
            NavigationServiceParameters.KYC.CancelDestinationKey = null;

            // A blank or whitespace captured key falls back to Profile. For example, null goes to
            // "Profile", and "Wallet" goes to "Wallet".
            var navigationKey = string.IsNullOrWhiteSpace(_updateEmiratesIdDestinationKey)
                              ? "Profile"
                              : _updateEmiratesIdDestinationKey;
            return NavigateToAsync(navigationKey);
        }

        private void LoadRequirements()
        {
            // For Unknown or any other type, no case matches and Requirements keeps its previous
            // value.
            switch (NavigationServiceParameters.KYC.IdentificationDocumentType)
            {
                case IdentificationDocumentType.EmiratesId:
                {
                    // The Emirates ID list reuses descriptions 2 and 3 and adds its own fourth
                    // text. Its Index values are renumbered 1 to 3 so the shown numbering has no
                    // gap.
                    Requirements = new List<IdentificationRequirement>
                    {
                        new IdentificationRequirement{ Index = 1, Description = LocalizationHelpers.GetString(nameof(Strings.KYC_IdRequirements_Description_2)) },
                        new IdentificationRequirement{ Index = 2, Description = LocalizationHelpers.GetString(nameof(Strings.KYC_IdRequirements_Description_3)) },
                        new IdentificationRequirement{ Index = 3, Description = LocalizationHelpers.GetString(nameof(Strings.KYC_IdRequirements_Description_EmiratesId_4)) }
                    };
                    break;
                }
                case IdentificationDocumentType.Passport:
                {
                    // The passport list shows all four generic descriptions, with Index matching
                    // each description's number.
                    Requirements = new List<IdentificationRequirement>
                    {
                        new IdentificationRequirement{ Index = 1, Description = LocalizationHelpers.GetString(nameof(Strings.KYC_IdRequirements_Description_1)) },
                        new IdentificationRequirement{ Index = 2, Description = LocalizationHelpers.GetString(nameof(Strings.KYC_IdRequirements_Description_2)) },
                        new IdentificationRequirement{ Index = 3, Description = LocalizationHelpers.GetString(nameof(Strings.KYC_IdRequirements_Description_3)) },
                        new IdentificationRequirement{ Index = 4, Description = LocalizationHelpers.GetString(nameof(Strings.KYC_IdRequirements_Description_4)) }
                    };
                    break;
                }
            }
        }
    }
}
