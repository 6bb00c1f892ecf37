/*
 * Shows the list of supported languages and saves the user's pick, in one of two modes fixed at
 * construction: app language or video language. StartAsync loads the list, filtering it to video
 * languages in video mode. It then restores a stored choice through SelectLanguage, which keeps
 * the cells' IsSelected flags, LanguageSelection's indices, SelectedLanguage and CanContinue in
 * step. The select command also runs through SelectLanguage. Continue then either stores the video
 * culture, or downloads translations and switches the app culture. After that it navigates back to
 * the screen named in NavigationServiceParameters.NavigatedFrom.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MultiLanguage;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MultiLanguage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.MultiLanguage
{
    public class SelectLanguageViewModel : ViewModelBase
    {
        #region Fields
        private readonly ILocalizationService _localizationService;
        private readonly INavigationService _navigationService;
        private readonly ISecureStorage _secureStorage;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Set once in the constructor from the navigation parameter; it decides the list filter,
        /// the StartAsync restore path and which Continue branch runs.
        /// </summary>
        private bool _isSelectLanguageForVideo;
        /// <summary>
        /// Backing field that LoadLanguagesAsync fills directly, so the view gets a single
        /// Languages notification after the whole list is built rather than one per item.
        /// </summary>
        private List<LanguageCellViewModel> _languages;
        #endregion
        #region Public props

        /// <summary>
        /// Raw value of the "SelectLanguage" navigation parameter; it can be null or empty when the
        /// screen is opened without it.
        /// </summary>
        public string LanguageSelectReason
        {
            set;
            get;
        }
        public List<LanguageCellViewModel> Languages
        {
            get => _languages;
            private set => this.Set(ref _languages, value);
        }

        public Language SelectedLanguage { get; private set; }

        /// <summary>
        /// Also sent as the ScreenName property of the screen-load event in StartAsync.
        /// </summary>
        public override string NavigationKey => "SelectLanguage";

        /// <summary>
        /// Identifies the language selection status, most specifically:
        /// - The index of the previous selection
        /// - The index of the current selection
        /// </summary>
        public LanguageSelection LanguageSelection { get; private set; }

        /// <summary>
        /// The command to be used when a language is selected
        /// </summary>
        public IAsyncCommand<LanguageCellViewModel> SelectLocalizationAsyncCommand { get; set; }
        #endregion

        public SelectLanguageViewModel(ILocalizationService translationsService,
                        ITaskManagerFactory taskManagerFactory,
                        INavigationService navigationService,
                        IUsersService usersService,
                        ISecureStorage secureStorage, IJsonSerializer jsonSerializer) : base(taskManagerFactory, navigationService)
        {
            _localizationService = translationsService;
            _navigationService = navigationService;
            _secureStorage = secureStorage;
            _jsonSerializer = jsonSerializer;
            _usersService = usersService;
            LanguageSelectReason = NavigationService.GetParameter("SelectLanguage");
            // Video mode only when the parameter equals "VideoLanguage" ignoring case; a missing
            // or blank parameter means app-language mode.
            _isSelectLanguageForVideo = !string.IsNullOrWhiteSpace(LanguageSelectReason) && StringsHelpers.EqualsCI(LanguageSelectReason, "VideoLanguage");
            // Setup the command
            SelectLocalizationAsyncCommand = Command<LanguageCellViewModel>.Async(ExecuteSelectLocalizationCommandAsync);

        }


        /// <summary>
        /// Reused as the "Screen Title" property of the screen-load event.
        /// </summary>
        protected override string GetTitle() => LocalizationHelpers.GetString("ML_Language");
        /// <summary>
        /// Configures the view model on Start
        /// </summary>

        protected override async Task StartAsync(CancellationToken cancellationToken = default)
        {
            await base.StartAsync(cancellationToken);
            Dictionary<string, string> properties = new Dictionary<string, string>
            {
                ["ScreenName"] = NavigationKey,
                ["Screen Title"] = GetTitle(),
            };

            EventTracker?.Log("v3_mt_screen_load", properties);
            // Load the languages
            await LoadLanguagesAsync(cancellationToken);

            // The stored app language is the starting selection in both modes; nothing is selected
            // and CanContinue is not updated here when no value has been stored.
            var savedLanguageStr = await _secureStorage.GetAsync("AppLanguage").ConfigureAwait(false);

            if (!string.IsNullOrWhiteSpace(savedLanguageStr))
            {
                SelectedLanguage = _jsonSerializer.Deserialize<Language>(savedLanguageStr);
                if (_isSelectLanguageForVideo)
                {
                    // In video mode the current video culture replaces the stored app language,
                    // but only if that culture appears in the filtered list; otherwise the app
                    // language stays as the candidate.
                    if (!string.IsNullOrWhiteSpace(LocalizationHelpers.CurrentVideoCulture))
                    {
                        var selectedLanguage = Languages?.FirstOrDefault(x => x.Language?.Culture == LocalizationHelpers.CurrentVideoCulture)?.Language;
                        if (selectedLanguage != null)
                        {
                            SelectedLanguage = selectedLanguage;
                        }
                    }
                    // For the "hi-en" culture SelectedLanguage stays set, but no cell is marked
                    // and Continue stays disabled until the user taps a language.
                    if (SelectedLanguage != null && StringsHelpers.EqualsCI(SelectedLanguage.Culture, "hi-en"))
                    {
                        CanContinue = false;
                    }
                    else
                    {
                        SelectLanguage(SelectedLanguage);
                    }
                }
                else
                {
                    // Update the state
                    SelectLanguage(SelectedLanguage);
                }
            }
        }

        private async Task LoadLanguagesAsync(CancellationToken cancellationToken)
        {
            // Clears the earlier state first, so a failed load leaves SelectedLanguage null and
            // Languages null.
            SelectedLanguage = null;
            _languages = null;
            try
            {
                IncrementBusyCounter();
                var list = await _localizationService.GetSupportedLanguagesAsync(cancellationToken);
                // A null list makes Any throw, which lands in the catch below and takes the same
                // unavailable path as an empty list.
                if (list.Any())
                {
                    foreach (var item in list)
                    {
                        // Only items explicitly marked as non-video are dropped; null items pass
                        // this test but are skipped by the null check that follows.
                        if (_isSelectLanguageForVideo && item?.IsVideoLanguage == false)
                        {
                            continue;
                        }
                        if (item != null)
                        {
                            // The list is created lazily, so if every item is filtered out
                            // Languages stays null rather than empty, even though the change is
                            // still raised.
                            _languages ??= new List<LanguageCellViewModel>();
                            _languages.Add(new LanguageCellViewModel { Language = item, IsSelected = false });
                        }
                    }
                    RaisePropertyChanged(nameof(Languages));
                    // The busy counter is decremented on each path before the failure handler
                    // runs, so the handler's navigation is not blocked by IsBusy.
                    DecrementBusyCounter();
                }
                else
                {
                    DecrementBusyCounter();
                    await DoOnLanguagesUnavailableAsync(new Exception("Generic"), cancellationToken);
                }
            }
            catch (Exception ex)
            {
                DecrementBusyCounter();
                await DoOnLanguagesUnavailableAsync(ex, cancellationToken);
            }

        }

        /// <summary>
        /// Executes when the command to select a language is executed
        /// </summary>
        private async Task ExecuteSelectLocalizationCommandAsync(LanguageCellViewModel selectedLanguage)
        {
            // Taps on a null cell or on a cell without a model are ignored and leave the selection
            // unchanged.
            var selectedLanguageModel = selectedLanguage?.Language;
            if (selectedLanguageModel != null)
            {
                SelectLanguage(selectedLanguageModel);
            }
        }
        /// <summary>
        /// Selects the specified language
        /// </summary>
        private void SelectLanguage(Language selectedLanguage)
        {
            if (selectedLanguage != null)
            {
                // When Languages is null the loop does nothing, and CanContinue then depends only
                // on whatever SelectedLanguage already holds.
                int count = Languages?.Count ?? 0;
                // Check which cell is to be selected
                for (int i = 0; i < count; i++)
                {
                    var language = Languages[i];
                    if (language != null)
                    {
                        // Reset the current selection
                        if (language.IsSelected)
                        {
                            // LanguageSelection starts with both indices at -1 and is created on
                            // first use, so it stays null until some cell is involved.
                            if (LanguageSelection == null)
                            {
                                LanguageSelection = new LanguageSelection { PreviousIndex = -1, CurrentIndex = -1 };
                            }
                            LanguageSelection.PreviousIndex = i;
                        }
                        // Select the current cell
                        language.IsSelected = StringsHelpers.EqualsCI(language.Language.Culture, selectedLanguage.Culture);
                        if (language.IsSelected)
                        {
                            if (LanguageSelection == null)
                            {
                                LanguageSelection = new LanguageSelection { PreviousIndex = -1, CurrentIndex = -1 };
                            }
                            LanguageSelection.CurrentIndex = i;
                            // Update the selected language
                            SelectedLanguage = language?.Language;
                        }
                    }
                }
            }
            // This will update the view
            if (LanguageSelection != null && LanguageSelection.PreviousIndex != LanguageSelection.CurrentIndex)
            {
                RaisePropertyChanged(nameof(LanguageSelection));
            }
            // Update availability
            CanContinue = SelectedLanguage != null;
        }


        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // ... Have we finished our work?
            if (IsBusy || SelectedLanguage == null) { return; }
            // Re-entry is blocked by IsBusy, and a null SelectedLanguage is ignored; CanContinue
            // is not checked here.
            try
            {
                IncrementBusyCounter();
                if (_isSelectLanguageForVideo)
                {
                    // The video choice is kept under its own storage key and never changes the app
                    // culture or downloads translations.
                    await _secureStorage.SetAsync("VideoLanguage", _jsonSerializer.Serialize(SelectedLanguage)).ConfigureAwait(false);
                    LocalizationHelpers.CurrentVideoCulture = SelectedLanguage.Culture;
                    DecrementBusyCounter();
                    EventTracker?.Log("SA_videolang_select");
                    // navigating to respective screens
                    if (NavigationServiceParameters.NavigatedFrom == "SalaryAdvanceEligibilityCheckResult" || NavigationServiceParameters.NavigatedFrom == "SalaryAdvanceVideo")
                    {
                        await NavigateToAsync("SalaryAdvanceVideo", NavigationLink.Root);
                    }
                    if (NavigationServiceParameters.NavigatedFrom == "NolVideoTips")
                    {
                        await NavigateToAsync("NolVideoTips", NavigationLink.Root);
                    }
                    if (NavigationServiceParameters.NavigatedFrom == "DeviceBindingVideoHelper")
                    {
                        Dictionary<string, string> deeplink =
                                                      new Dictionary<string, string>
                                                      {
                                  { "is_device_binding_cvv_video", NavigationServiceParameters.DeviceBinding.IsDeviceBindingCvvVideo.ToString() }
                                                      };
                        EventTracker?.Log("device_binding_video_change_language_select", deeplink);
                        await NavigateToAsync("DeviceBindingVideoHelper", NavigationLink.Root);
                    }
                    if (NavigationServiceParameters.NavigatedFrom == "SecuritySMSAwareness")
                    {
                        await NavigateToAsync("SecuritySMSAwareness", NavigationLink.Root);
                    }
                    if (NavigationServiceParameters.NavigatedFrom == "SecuritySMSMigrationVideo")
                    {
                        await NavigateToAsync("SecuritySMSMigrationVideo", NavigationLink.Root);
                    }
                    if (NavigationServiceParameters.NavigatedFrom == "QuavoZoVideoHelper")
                    {
                        await NavigateToAsync("QuavoZoVideoHelper", NavigationLink.Root);
                    }
                    if (NavigationServiceParameters.NavigatedFrom == "OnboardingVideoHelperQuavoZo")
                    {
                        await NavigateToAsync("OnboardingVideoHelperQuavoZo", NavigationLink.Root);
                    }
                    if (NavigationServiceParameters.NavigatedFrom == "UnsubscribeVideoHelperQuavoZo")
                    {
                        await NavigateToAsync("UnsubscribeVideoHelperQuavoZo", NavigationLink.Root);
                    }
                    if (NavigationServiceParameters.NavigatedFrom == "GenericVideoScreenQuavoZo")
                    {
                        await NavigateToAsync("GenericVideoScreenQuavoZo", NavigationLink.Root);
                    }
                    if (NavigationServiceParameters.NavigatedFrom == "DeactivateRechargeBundleVideo")
                    {
                        await NavigateToAsync("DeactivateRechargeBundleVideo", NavigationLink.Root);
                        return;
                    }
                }
                else
                {
                    // Translations are downloaded before the culture is switched or saved, so a
                    // failed download leaves CurrentCulture and storage unchanged and goes to the
                    // catch.
                    await _localizationService.DownloadTranslationsAsync(SelectedLanguage.Culture, cancellationToken);

                    LocalizationHelpers.CurrentCulture = SelectedLanguage.Culture;
                    // saving selected language
                    await _secureStorage.SetAsync("IsLanguageSelected", true).ConfigureAwait(false);
                    await _secureStorage.SetAsync("AppLanguage", _jsonSerializer.Serialize(SelectedLanguage)).ConfigureAwait(false);

                    DecrementBusyCounter();

                    // navigating to respective screens
                    if (NavigationServiceParameters.NavigatedFrom == "Start")
                    {
                        await LogSelectedLanguageAsync(cancellationToken, true);
                        await NavigateToAsync("IntroductivePage", NavigationLink.Root);
                    }
                    else
                    {
                        await LogSelectedLanguageAsync(cancellationToken, false);
                        // Returns to the opening screen as a new root rather than popping.
                        await NavigateToAsync(NavigationServiceParameters.NavigatedFrom, NavigationLink.Root);
                    }
                }
            }
            catch (Exception aggregateException)
            {
                DecrementBusyCounter();
                await DoOnTranslationUnavailableAsync(aggregateException, cancellationToken);
            }
        }
        /// <summary>
        /// Logs whether the pick was made during signup or as a later change. Failures are only
        /// reported and never rethrown, so the navigation that follows still runs.
        /// </summary>
        private async Task LogSelectedLanguageAsync(CancellationToken cancellationToken, bool isNavigatedFromStart)
        {
            if (SelectedLanguage == null) { return; }
            try
            {
                Dictionary<string, string> properties = new Dictionary<string, string>
                {
                    ["Language"] = SelectedLanguage.Culture
                };
                if (isNavigatedFromStart)
                {
                    EventTracker?.Log("signup_lang_cont", properties);       
                }
                else
                {
                    EventTracker?.Log("change_lang_cont", properties);
                }
                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                // The profile attribute is updated only when a cached user profile exists.
                if (userProfile != null)
                {
                    await EventTracker?.UpdateUserProfileAsync("DraraRixLanguage", SelectedLanguage.Culture);
                }
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
        }
        /// <summary>
        /// When languages cannot be loaded, onboarding from "Start" logs the error quietly and
        /// moves on to IntroductivePage. Any other origin shows the error through ErrorHandler and
        /// returns to the origin screen, since there is no list to choose from.
        /// </summary>
        private async Task DoOnLanguagesUnavailableAsync(Exception ex, CancellationToken cancellationToken)
        {
            if (NavigationServiceParameters.NavigatedFrom == "Start")
            {
                await EventTracker.ErrorAsync(ex);
                await NavigateToAsync("IntroductivePage", NavigationLink.Root);
            }
            else
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                await NavigateToAsync(NavigationServiceParameters.NavigatedFrom, NavigationLink.Root);
            }
        }
        /// <summary>
        /// Unlike the language-list failure, the non-Start path shows the error but stays on this
        /// screen, so the user can retry or pick another language.
        /// </summary>
        private async Task DoOnTranslationUnavailableAsync(Exception ex, CancellationToken cancellationToken)
        {
            if (NavigationServiceParameters.NavigatedFrom == "Start")
            {
                await EventTracker.ErrorAsync(ex);
                await NavigateToAsync("IntroductivePage", NavigationLink.Root);
            }
            else
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }

    }
}
