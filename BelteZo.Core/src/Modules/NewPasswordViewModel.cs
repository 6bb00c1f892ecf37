/*
 * Drives the wizard step where the user types a new password, shared by the sign-up, change,
 * reset, forgot, app-unblock and change-mobile-number flows named in
 * NavigationServiceParameters.WizardFlow. StartAsync reads remote configuration flags, builds the
 * list of format validators and may pick a guidance audio entry. The view then pushes each edit
 * through UpdatePasswordAsyncCommand, which stores the text in _password and re-evaluates
 * CanContinue against those validators. NavigateNextAsync hands the password on as a navigation
 * parameter and either opens the next wizard screen or, for the four password-update flows, calls
 * the user or login service and then opens Congratulations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Models;
using BelteZo.Models.Password;
using BelteZo.Base.Services.Essentials;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models.Consts;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.MultiLanguage;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Core.Modules
{
    /// <summary>
    /// Wizard step view model whose behaviour, titles and analytics all branch on the current
    /// WizardFlow string.
    /// </summary>
    public class NewPasswordViewModel : WizardStepViewModelBase
    {
        private readonly ILoginService _loginService;
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly IJsonSerializer _jsonSerializer;
        /// <summary>
        /// Read only for the "AppLanguage" entry, which decides which guidance audio is chosen.
        /// </summary>
        private ISecureStorage _secureStorage;
        /// <summary>
        /// Latest text from the view; cleared on reload and cleanup, and only becomes the submitted
        /// password when NavigateNextAsync runs.
        /// </summary>
        private string _password;

        public override string NavigationKey => "NewPassword";

        /// <summary>
        /// Set from remote configuration in StartAsync; in the ChangePassword flow it raises the
        /// minimum length, enables the V2 tooltip and switches the help-video source.
        /// </summary>
        public bool EnableNewPasswordPolicyExperiment { get; set; }

        /// <summary>
        /// Stays null until StartAsync builds it and becomes null again after Cleanup; while null,
        /// SetCanContinue always yields false.
        /// </summary>
        public List<ValidatorCellViewModel> PasswordFormatValidatorViewModels { get; private set; }
        public IAsyncCommand<string> UpdatePasswordAsyncCommand { get; }
        public IAsyncCommand<string> NavigateToVideoHelpPageAsyncCommand { get; }
        /// <summary>
        /// Null unless a guidance tooltip was configured for the current flow and the remote list
        /// holds a matching language entry.
        /// </summary>
        public NewPasswordAudio NewPasswordAudio { get; private set; }

        public NewPasswordViewModel(ITaskManagerFactory taskManagerFactory,
                                    INavigationService navigationService,
                                    ILoginService loginService,
                                    IUsersService usersService,
                                    IDialogService dialogService,
                                    IRemoteConfigurationService remoteConfigurationService,
                                    IJsonSerializer jsonSerializer,
                                    ISecureStorage secureStorage)
            : base(taskManagerFactory, navigationService)
        {
            _loginService = loginService;
            _usersService = usersService;
            _dialogService = dialogService;
            _navigationService = navigationService;
            _remoteConfigurationService = remoteConfigurationService;
            _jsonSerializer = jsonSerializer;
            _secureStorage = secureStorage;

            // Each edit from the view arrives here; the command only stores the value and
            // re-checks rules, so no service is called while typing.
            UpdatePasswordAsyncCommand = Command<string>.Async(ExecuteUpdatePasswordCommandAsync);
            NavigateToVideoHelpPageAsyncCommand = Command<string>.Async(ExecuteNavigateToVideoHelpPageCommandAsync);
        }

        protected override Task ExecuteReloadAsync(CancellationToken cancellationToken)
        {
            // Clearing the password before re-checking means a reloaded screen never keeps a stale
            // password that passes validation.
            _password = string.Empty;
            SetCanContinue();
            return base.ExecuteReloadAsync(cancellationToken);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var newPasswordExperimentKey = FirebaseRemoteConfiguration.GetKey("enable_password_char_count_experiment");
            // Remote flag for the stricter length rule; its value is also sent with every
            // analytics event this step logs.
            EnableNewPasswordPolicyExperiment = await _remoteConfigurationService?.GetBooleanAsync(newPasswordExperimentKey);
            Dictionary<string, string> param = new Dictionary<string, string>()
            {
                {"NewPasswordPolicyExperimentEnabled", EnableNewPasswordPolicyExperiment.ToString() },
                {"Flow from", NavigationServiceParameters.WizardFlow }
            };
            EventTracker?.Log("create_password_screen_open", param);

            // Only the sign-up flow shows a progress value, fixed at 48 for this step.
            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                StepsProgress = 48;
            }

            // Example: with the flag on and WizardFlow "changepassword", the minimum length is 9,
            // so "abc12345" (8 characters) fails; in every other case the minimum is 6 and it
            // passes, since both lists also need at least one letter and one digit.
            if (EnableNewPasswordPolicyExperiment && StringsHelpers.EqualsCI(NavigationServiceParameters.WizardFlow, "ChangePassword"))
            {
                PasswordFormatValidatorViewModels = new List<ValidatorCellViewModel>
                {
                    new ValidatorCellViewModel(new StringLengthValidator(9u, 20u)),
                    new ValidatorCellViewModel(new LetterMinCountValidator(1u)),
                    new ValidatorCellViewModel(new NumericCharMinCountValidator(1u))
                };
            }
            else
            {
                PasswordFormatValidatorViewModels = new List<ValidatorCellViewModel>
                {
                    new ValidatorCellViewModel(new StringLengthValidator(6u, 20u)),
                    new ValidatorCellViewModel(new LetterMinCountValidator(1u)),
                    new ValidatorCellViewModel(new NumericCharMinCountValidator(1u))
                };
            }
            // The setter is private and does not notify, so the screen is told the rules are ready.
            RaisePropertyChanged(nameof(PasswordFormatValidatorViewModels));

            var enableGwInForgetPasswordFlowKey = FirebaseRemoteConfiguration.GetKey("enable_gw_in_forget_password_flow");
            // This flag is read in every flow, but it only matters for ForgotPassword here and for
            // ChangePassword below.
            var enableGwTooltip = await _remoteConfigurationService?.GetBooleanAsync(enableGwInForgetPasswordFlowKey);
            // ForgotPassword guidance uses the first tooltip configuration key; the ChangePassword
            // block below uses the V2 key but otherwise repeats the same steps.
            if (StringsHelpers.EqualsCI(NavigationServiceParameters.WizardFlow, "ForgotPassword") && enableGwTooltip)
            {
                EventTracker?.Log("create_password_guidance_enabled", null);
                var tooltipKey = FirebaseRemoteConfiguration.GetKey("new_password_tooltip_configuration");
                var tooltipConfigurations = await _remoteConfigurationService?.GetStringAsync(tooltipKey);
                var tooltipConfigurationObject = _jsonSerializer?.Deserialize<NewPasswordTooltipConifiguration>(tooltipConfigurations);
                // The stored app language picks the audio: cultures "ta" or "ml" get the entry
                // with LangCode "en", and any other or missing language gets "hi".
                var secureStorage = await _secureStorage.GetAsync<Language>("AppLanguage").ConfigureAwait(false);

                if (secureStorage != null && (StringsHelpers.EqualsCI(secureStorage?.Culture, "ta") || StringsHelpers.EqualsCI(secureStorage?.Culture, "ml")))
                {
                    NewPasswordAudio = tooltipConfigurationObject?.NewPasswordAudios?.FirstOrDefault(x => x.LangCode == "en");
                }
                else
                {
                    NewPasswordAudio = tooltipConfigurationObject?.NewPasswordAudios?.FirstOrDefault(x => x.LangCode == "hi");
                }
                // NewPasswordAudio has a non-notifying private setter, so the view is told
                // explicitly after it changes.
                RaisePropertyChanged("NewPasswordAudio");
                tooltipConfigurationObject = null;
            }

            // Runs only when both remote flags are on in the ChangePassword flow, so the two
            // guidance blocks never run for the same screen.
            if(EnableNewPasswordPolicyExperiment && enableGwTooltip && StringsHelpers.EqualsCI(NavigationServiceParameters.WizardFlow, "ChangePassword"))
            {
                EventTracker?.Log("create_password_guidance_enabled", null);
                var tooltipKey = FirebaseRemoteConfiguration.GetKey("new_password_tooltip_configuration_V2");
                var tooltipConfigurations = await _remoteConfigurationService?.GetStringAsync(tooltipKey);
                var tooltipConfigurationObject = _jsonSerializer?.Deserialize<NewPasswordTooltipConifiguration>(tooltipConfigurations);
                var secureStorage = await _secureStorage.GetAsync<Language>("AppLanguage").ConfigureAwait(false);

                if (secureStorage != null && (StringsHelpers.EqualsCI(secureStorage?.Culture, "ta") || StringsHelpers.EqualsCI(secureStorage?.Culture, "ml")))
                {
                    NewPasswordAudio = tooltipConfigurationObject?.NewPasswordAudios?.FirstOrDefault(x => x.LangCode == "en");
                }
                else
                {
                    NewPasswordAudio = tooltipConfigurationObject?.NewPasswordAudios?.FirstOrDefault(x => x.LangCode == "hi");
                }
                RaisePropertyChanged("NewPasswordAudio");
                tooltipConfigurationObject = null;
            }

            // Re-checks the current password against the validators that now exist, since earlier
            // checks may have seen a null list.
            SetCanContinue();
        }

        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            // Ignores a second tap while an update is still in progress, because
            // UpdateUserPasswordAsync holds the busy counter until it finishes.
            if (IsBusy)
            {
                return;
            }

            // Stores the current password under "NewPassword" before the validity check, so it is
            // recorded even when the step then refuses to continue.
            NavigationService.AddParameter(NavigationKey, _password);
            // Recomputed here rather than trusting the last value, in case the validator list or
            // password changed since the last edit.
            SetCanContinue();

            if (!CanContinue)
            {
                return;
            }

            // Flows not listed, including an unset WizardFlow, leave the user on this screen
            // without any message.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "SignUp":
                    EventTracker?.Log("v2_signup_password_submit", null);
                    await NavigateToAsync("TermsAndConditions");
                    break;
                case "ChangePassword":
                case "ResetPassword":
                case "ForgotPassword":
                case "AppUnblock":
                    // These four flows save the password on the server instead of moving to
                    // another wizard step.
                    await UpdateUserPasswordAsync(cancellationToken);
                    break;
                case "ChangeMobileNumber":
                    await NavigateToAsync("PhoneNumber");
                    break;
                default:
                    break;
            }
        }

        private async Task UpdateUserPasswordAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Raising the busy counter is what makes NavigateNextAsync ignore repeated taps
                // while the request runs.
                IncrementBusyCounter();

                switch (NavigationServiceParameters.WizardFlow)
                {
                    case "ResetPassword":
                        // Each flow sends the lowercased password, so "Abc123" is saved as
                        // "abc123"; validation ran on the text as typed.
                        await _usersService.UpdatePasswordAsync(_password?.ToLowerInvariant(), cancellationToken);
                        break;
                    case "ForgotPassword":
                        EventTracker?.Log("forgot_create_password", null);
                        await _loginService.UpdatePasswordAsync(_password?.ToLowerInvariant(), cancellationToken);
                        break;
                    case "AppUnblock":
                        EventTracker?.Log("forgot_create_password", null);
                        // AppUnblock needs the user id that an earlier step stored as the "UserId"
                        // navigation parameter.
                        var userId = NavigationService.GetParameter("UserId");
                        await _loginService.UpdatePasswordForAppUnblockAsync(userId,_password?.ToLowerInvariant(), cancellationToken);
                        break;
                    case "ChangePassword":
                        await _usersService.UpdatePasswordAsync(_password?.ToLowerInvariant(), cancellationToken);
                        Dictionary<string, string> param = new Dictionary<string, string>()
                        {
                            {"NewPasswordPolicyExperimentEnabled", EnableNewPasswordPolicyExperiment.ToString() }
                        };
                        EventTracker?.Log("change_password", param);
                        break;
                }

                // Reached only when the service call did not throw; on failure the user stays here
                // and the error handler reports it.
                await NavigateToAsync("Congratulations");
            }
            catch(Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Runs on success and on failure, so the screen never stays busy after a failed
                // update.
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Example: validators (6–20 length, 1 letter, 1 digit) with "pass12" give true; with
        /// "password" the digit rule fails and the result is false; with no validator list the
        /// result is false.
        /// </summary>
        private void SetCanContinue() => CanContinue = PasswordFormatValidatorViewModels?.CheckRules(_password) ?? false;

        public override void Cleanup()
        {
            _password = string.Empty;
            // Dropping the list makes any later SetCanContinue call return false until StartAsync
            // runs again.
            PasswordFormatValidatorViewModels = null;
            base.Cleanup();
        }

        protected override string GetStepWizardTitle()
        {
            // The generic sign-up heading is the fallback; only ChangePassword and AppUnblock
            // replace it.
            var stepTitle = LocalizationHelpers.GetString("CreateAccount_Password_Title");

            switch (NavigationServiceParameters.WizardFlow)
            {
                case "ChangePassword":
                case "AppUnblock":
                    stepTitle = LocalizationHelpers.GetString("CreateNewPassword");
                    break;
            }

            return stepTitle;
        }

        protected override string GetTitle()
        {
            // SignUp and any unknown flow get a null title.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "ChangePassword":
                case "ResetPassword":
                    return LocalizationHelpers.GetString("ChangePassword");
                case "AppUnblock":
                case "ForgotPassword":
                    return LocalizationHelpers.GetString("ForgotPassword");
                case "ChangeMobileNumber":
                    return LocalizationHelpers.GetString("UpdateMobileNumber");
                default:
                    return null;
            }
        }

        private Task ExecuteUpdatePasswordCommandAsync(string password)
        {
            // The value is kept as typed; lowercasing happens only when it is sent in
            // UpdateUserPasswordAsync.
            _password = password;
            SetCanContinue();

            return Task.CompletedTask;
        }

        private async Task ExecuteNavigateToVideoHelpPageCommandAsync(string password)
        {
            // Starts as an empty list so a value is always defined before the try block assigns
            // the real one.
            IReadOnlyList<VideoDetails> videoDetails = new List<VideoDetails>();

            try
            {
                Dictionary<string, string> param = new Dictionary<string, string>()
                {
                    {"NewPasswordPolicyExperimentEnabled", EnableNewPasswordPolicyExperiment.ToString() },
                    {"Flow from", NavigationServiceParameters.WizardFlow }
                };
                EventTracker?.Log("create_password_watch_video_click", param);

                // The same condition that chose the 9-character rule also picks the video list, so
                // the videos match the rules shown.
                if (EnableNewPasswordPolicyExperiment && StringsHelpers.EqualsCI(NavigationServiceParameters.WizardFlow, "ChangePassword"))
                {
                    var key = FirebaseRemoteConfiguration.GetKey("new_password_policy_help_videos_config");
                    var videoConfigurations = await _remoteConfigurationService?.GetStringAsync(key);
                    // The remote string is expected to be a JSON array of video details.
                    videoDetails = _jsonSerializer?.Deserialize<IReadOnlyList<VideoDetails>>(videoConfigurations);
                }
                else
                {
                    // Any other case asks the login service for the videos instead of reading
                    // remote configuration.
                    videoDetails = await _loginService?.GetVideosForCreatePasswordFlowAsync(CancellationToken.None);
                }

                // The videos travel under the "NewPassword" key, which is also this step's
                // NavigationKey value.
                _navigationService.AddParameter("NewPassword", videoDetails);
                await _navigationService.NavigateToAsync(NavigationKey, "NewPasswordHelpVideo");
            }
            catch (Exception ex)
            {
                // Errors from reading, parsing or navigating are reported here, and the user stays
                // on this screen.
                await ErrorHandler.HandleErrorAsync(ex, CancellationToken.None);
            }   
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            // Logged before the flow check, so every back tap is recorded, including those that
            // end in the reset dialog.
            Dictionary<string, string> param = new Dictionary<string, string>()
                {
                    {"NewPasswordPolicyExperimentEnabled", EnableNewPasswordPolicyExperiment.ToString() },
                    {"Flow from", NavigationServiceParameters.WizardFlow }
                };
            EventTracker?.Log("create_password_back_button_click", param);

            // In ResetPassword, back never returns to the previous step. The dialog either stays
            // on this screen or logs out when the LogOut (second) option is chosen.
            if (StringsHelpers.EqualsCI(NavigationServiceParameters.WizardFlow, "ResetPassword"))
            {
                var dialogResponse = await _dialogService.ShowAsync(string.Empty,
                                                                    LocalizationHelpers.GetString("CancelResetPasswordMessage"),
                                                                    LocalizationHelpers.GetString("CTA_Cancel"),
                                                                    LocalizationHelpers.GetString("LogOut"),
                                                                    false,
                                                                    CancellationToken.None);
                if (dialogResponse == DialogResponse.Ok)
                {
                    await _loginService.LogoutAsync(LogoutReasons.NotSpecified);
                }

                return;
            }

            // Every flow except ResetPassword returns to the previous step in the normal way.
            await base.ExecuteGoBackCommandAsync();
        }
    }
}
