/*
 * Drives a full-screen onboarding video screen whose behaviour depends on a GenericVideoType read
 * once, at construction, from shared navigation parameters. StartAsync logs a page-open event and
 * then branches. Insurance and CNsurance load the shared ValuePropsResponse, redirect inactive
 * subscriptions to ManageSubscriptions, and pick a video by the current video culture before
 * running the base start; DrawOnBoarding enables continuing and starts directly. Continue, back,
 * skip and the language toggle log a Quavozo_{type} event and then navigate according to that same
 * type. The chosen video's language is written back to LocalizationHelpers.CurrentVideoCulture, so
 * the choice carries over to later lookups.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.QuavoZo;
using BelteZo.Models.Consts;
using static BelteZo.Models.NavigationServiceParameters;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Monitoring;
using QuavoZoParameters = BelteZo.Models.NavigationServiceParameters.QuavoZo;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class GenericVideoScreenQuavoZoViewModel : FullScreenVideoViewModelBase
    {
        private readonly IQuavoZoService _quavoZoService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Copied from the static parameter when the instance is created, so later changes to that
        /// parameter do not affect this screen; it must hold the wanted type before this view model
        /// is constructed.
        /// </summary>
        private readonly GenericVideoType _genericVideoTypeQuavoZo = QuavoZoParameters.GenericVideoTypeQuavoZo;

        private readonly IRemoteConfigurationService _remoteConfigurationService;

        public IAsyncCommand ReplayVideoAsyncCommand { get; }

        public IAsyncCommand ChangeLanguageAsyncCommand { get; }

        public IAsyncCommand NextAsyncCommand { get; }

        /// <summary>
        /// Set only by the Insurance and CNsurance start paths when the subscription is active;
        /// otherwise it keeps its previous value, which is null on a fresh instance.
        /// </summary>
        public ValuePropsQuavoZo SubscriptionDetails { get; private set; }

        public GenericVideoScreenQuavoZoViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IRemoteConfigurationService remoteConfigurationService,
            IQuavoZoService quavoZoService, IDialogService dialogService) :
            base(taskManagerFactory, navigationService)
        {
            _remoteConfigurationService = remoteConfigurationService;
            _quavoZoService = quavoZoService;
            _dialogService = dialogService;
            NextAsyncCommand = Command.Async(ExecuteNextAsyncCommandAsync);
            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);

        }

        private Task ExecuteChangeLanguageCommandAsync()
        {
            // Both language entry points add this same parameter before navigating, so it is
            // pending when SelectLanguage opens; unlike the toggle override, this command logs no
            // event.
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            return NavigateToAsync("SelectLanguage", NavigationLink.Simple);
        }

        #region Properties

        public override string NavigationKey => "GenericVideoScreenQuavoZo";
        #endregion

        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            // Event names embed the enum name, for example "Quavozo_Insurance_video_page_open".
            // Renaming an enum member changes the logged event name.
            EventTracker?.Log(
                $"Quavozo_{_genericVideoTypeQuavoZo}_video_page_open");

            switch (_genericVideoTypeQuavoZo)
            {
                case GenericVideoType.Insurance:
                    return StartAsyncInsuranceVideo(cancellationToken);
                case GenericVideoType.DrawOnBoarding:
                    return StartAsyncDrawOnBoardingVideo(cancellationToken);
                case GenericVideoType.CNsurance:
                    return StartAsyncCertificateDownloadScreenToInsuranceVideo(cancellationToken);
                default:
                    return base.StartAsync(cancellationToken);
            }
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log(
                $"Quavozo_{_genericVideoTypeQuavoZo}_cta_click");

            switch (_genericVideoTypeQuavoZo)
            {
                // For CNsurance, continue acts as back, so the user returns to
                // NomineePolicyDetailsQuavoZo. The back event is logged too, after the cta
                // click event.
                case GenericVideoType.CNsurance:
                    return ExecuteGoBackCommandAsync();
                case GenericVideoType.Insurance:
                    {
                        // Only the Insurance continue path records this screen as the wizard flow;
                        // back and skip reach the same add-nominee screen without setting it.
                        NavigationServiceParameters.WizardFlow = "GenericVideoScreenQuavoZo";
                        return NavigateToAsync("LifeInsuranceAddNomineeQuavoZo", NavigationLink.Simple);
                    }

                default:
                    return base.ExecuteContinueCommandAsync(cancellationToken);
            }

        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            EventTracker?.Log(
                $"Quavozo_{_genericVideoTypeQuavoZo}_back_button_click");

            switch (_genericVideoTypeQuavoZo)
            {
                // These targets match the skip command: CNsurance returns to the policy details
                // screen and Insurance moves on to the add-nominee screen, while other types use
                // the base behaviour.
                case GenericVideoType.CNsurance:
                    return NavigateToAsync("NomineePolicyDetailsQuavoZo", NavigationLink.Simple);
                case GenericVideoType.Insurance:
                    return NavigateToAsync("LifeInsuranceAddNomineeQuavoZo", NavigationLink.Simple);
                default:
                    return base.ExecuteGoBackCommandAsync();
            }
        }

        public override void OnPlayVideo(int length = 0)
        {
            EventTracker?.Log(
                $"Quavozo_{_genericVideoTypeQuavoZo}_video_started");

            base.OnPlayVideo(length);
        }

        public override void OnError()
        {
            EventTracker?.Log(
                $"Quavozo_{_genericVideoTypeQuavoZo}_video_error");

            base.OnError();
        }
        public string GetSkipButtonTitle()
        {
            // CNsurance and Insurance share the close title, and DrawOnBoarding and every other
            // type share the nominee skip title, so the skip button always gets a string.
            switch (_genericVideoTypeQuavoZo)
            {
                case GenericVideoType.CNsurance:
                    return LocalizationHelpers.GetString("QuavoZo_Life_Insurance_Video_Screen_Skip_Title_Close");
                case GenericVideoType.Insurance:
                    return LocalizationHelpers.GetString("QuavoZo_Life_Insurance_Video_Screen_Skip_Title_Close");
                case GenericVideoType.DrawOnBoarding:
                    return LocalizationHelpers.GetString("QuavoZo_Nominee_Video_CTA_Skip_Title");
                default:
                    return LocalizationHelpers.GetString("QuavoZo_Nominee_Video_CTA_Skip_Title");
            }
        }

        public string GetCtaButtonTitle()
        {
            switch (_genericVideoTypeQuavoZo)
            {
                case GenericVideoType.CNsurance:
                    return LocalizationHelpers.GetString("QuavoZo_Life_Insurance_Video_Screen_CTA_Title");
                case GenericVideoType.Insurance:
                    return LocalizationHelpers.GetString("QuavoZo_Nominee_Video_CTA_Title");
                case GenericVideoType.DrawOnBoarding:
                    return LocalizationHelpers.GetString("QuavoZo_Draw_Video_CTA_Title");
            }

            // Reached for any type without a case, which leaves the CTA title empty.
            return string.Empty;
        }
        #region Command Implementation

        /// <summary>
        /// Backs the skip button through NextAsyncCommand.
        /// </summary>
        private async Task ExecuteNextAsyncCommandAsync()
        {
            EventTracker?.Log(
                $"Quavozo_{_genericVideoTypeQuavoZo}_skip_button_click");

            // DrawOnBoarding and other types have no case here, so for them skipping only logs the
            // event and stays on this screen.
            switch (_genericVideoTypeQuavoZo)
            {
                case GenericVideoType.CNsurance:
                    await NavigateToAsync("NomineePolicyDetailsQuavoZo", NavigationLink.Simple);
                    break;
                case GenericVideoType.Insurance:
                    await NavigateToAsync("LifeInsuranceAddNomineeQuavoZo", NavigationLink.Simple);
                    break;
            }
        }

        protected override async Task ExecuteToggleVideoLanguageCommandAsync()
        {
            EventTracker?.Log(
                $"Quavozo_{_genericVideoTypeQuavoZo}_change_language_button_click");

            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            await NavigateToAsync("SelectLanguage", NavigationLink.Simple);
        }

        #endregion

        #region page open logic

        private async Task StartAsyncDrawOnBoardingVideo(CancellationToken cancellationToken)
        {
            // This path does no subscription check or video selection, so the base start runs with
            // whatever VideoDetails already holds.
            CanContinue = true;
            var subscriptionResponse = QuavoZoParameters.ValuePropsResponse;
            await base.StartAsync(cancellationToken);
        }

        private async Task StartAsyncInsuranceVideo(CancellationToken cancellationToken)
        {
            try
            {
                CanContinue = true;
                var subscriptionResponse = QuavoZoParameters.ValuePropsResponse;

                // A null ValuePropsResponse throws on .Data and lands in the catch, which logs the
                // error and shows the error dialog; a null Data or a false IsActive instead
                // redirects to ManageSubscriptions.
                if (subscriptionResponse.Data?.IsActive != true)
                {
                    await NavigateToAsync("ManageSubscriptions", NavigationLink.Simple);
                    // Returning here still runs the finally block, so video selection and
                    // base.StartAsync happen after the redirect; SubscriptionDetails is left
                    // unchanged, so the lookups below yield null on a fresh instance.
                    return;
                }

                SubscriptionDetails = subscriptionResponse;
                // The private setter raises no notification, so bindings are told explicitly.
                RaisePropertyChanged(nameof(SubscriptionDetails));
            }
            catch (System.Exception e)
            {
                MonitoringHelpers.LogError(e);
                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString("QuavoZo_Error_Dialog_Message"), cancellationToken);
            }
            finally
            {
                // Videos are chosen in this order: the one whose LanguageCode matches
                // CurrentVideoCulture by EqualsCI, else the one marked IsDefault. First throws
                // when nothing matches, so the list must contain the current culture's video and a
                // default one. For example, culture "hi" with videos en (default) and hi picks hi.
                if (LocalizationHelpers.CurrentVideoCulture != null)
                {
                    VideoDetails = SubscriptionDetails?.Data?.LifeInsuranceOnboardingVideos
                        .First(video => video.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture));
                }

                // The default video is used when the culture lookup was skipped or returned null
                // because SubscriptionDetails or its Data is null. A VideoDetails value set
                // earlier is kept when no culture is set.
                if (VideoDetails == null)
                {
                    VideoDetails = SubscriptionDetails?.Data?.LifeInsuranceOnboardingVideos
                        .First(video => video.IsDefault);
                }

                if (VideoDetails != null)
                {
                    // Writing the chosen language back makes a default pick persist: with no
                    // culture set and en as default, CurrentVideoCulture becomes en for later
                    // lookups.
                    LocalizationHelpers.CurrentVideoCulture = VideoDetails.LanguageCode;
                    RaisePropertyChanged(nameof(VideoDetails));
                }

                // The base start runs last in every case, whether the subscription was active,
                // redirected or failed.
                await base.StartAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Follows the same steps as the Insurance start; the two differ only in the type that
        /// routes here, so a change to one needs the same change in the other.
        /// </summary>
        private async Task StartAsyncCertificateDownloadScreenToInsuranceVideo(CancellationToken cancellationToken)
        {
            try
            {
                CanContinue = true;
                var subscriptionResponse = QuavoZoParameters.ValuePropsResponse;

                if (subscriptionResponse.Data?.IsActive != true)
                {
                    await NavigateToAsync("ManageSubscriptions", NavigationLink.Simple);
                    return;
                }

                SubscriptionDetails = subscriptionResponse;
                RaisePropertyChanged(nameof(SubscriptionDetails));
            }
            catch (System.Exception e)
            {
                MonitoringHelpers.LogError(e);
                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString("QuavoZo_Error_Dialog_Message"), cancellationToken);
            }
            finally
            {
                if (LocalizationHelpers.CurrentVideoCulture != null)
                {
                    VideoDetails = SubscriptionDetails?.Data?.LifeInsuranceOnboardingVideos
                        .First(video => video.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture));
                }

                if (VideoDetails == null)
                {
                    VideoDetails = SubscriptionDetails?.Data?.LifeInsuranceOnboardingVideos
                        .First(video => video.IsDefault);
                }

                if (VideoDetails != null)
                {
                    LocalizationHelpers.CurrentVideoCulture = VideoDetails.LanguageCode;
                    RaisePropertyChanged(nameof(VideoDetails));
                }

                await base.StartAsync(cancellationToken);
            }
        }
        #endregion

    }
}
