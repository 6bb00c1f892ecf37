/*
 * Plays the unemployment insurance intro video, lets the user switch its language and requires an
 * Emirates ID before the purchase flow can begin. The videos come from
 * NavigationServiceParameters.ILOE.VideosList. The player reports the watched position through
 * OnVideoProgress, and that position is logged when the user continues. Continue sends the user
 * either through ID capture, set up to return here, or on to premium selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.ILOE
{
    public class ILOEVideoViewModel : FullScreenVideoViewModelBase, IVideoEventTrackingManager
    {
        /// <summary>
        /// Holds the last duration reported by OnVideoProgress, and stays 0 if the player reported
        /// no progress before Continue.
        /// </summary>
        private int _videoProgress;
        private IUsersService _usersService;
        private IDialogService _dialogService;
        private IReadOnlyList<VideoDetails> _iloeVideos;

        public override string NavigationKey => NavigationKeys.ILOE.ILOEVideo;

        public IReadOnlyList<VideoDetails> ILOEVideos
        {
            get => _iloeVideos;
            private set => Set(ref _iloeVideos, value);
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("ILOE_UnemploymentInsurance");

        public ILOEVideoViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IUsersService usersService, IDialogService dialogService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _dialogService = dialogService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            EventTracker?.Log(EventNames.ILOE.unemployment_ins_screen_open);
            // Without a video list the method returns before CanContinue is set to true, leaving
            // CanContinue at its prior value.
            if (NavigationServiceParameters.ILOE.VideosList == null)
            {
                return;
            }

            ILOEVideos = NavigationServiceParameters.ILOE.VideosList;

            // The first video flagged IsDefault is shown. If none is flagged, VideoDetails is not
            // set here and no start event is logged.
            var defaultVideoDetails = EnumerableHelpers.Where(ILOEVideos, p => p.IsDefault).FirstOrDefault();
            if (defaultVideoDetails != null)
            {
                VideoDetails = defaultVideoDetails;
                RaisePropertyChanged(nameof(VideoDetails));
                EventTracker?.Log(EventNames.ILOE.unemployment_ins_video_started);
            }
            CanContinue = true;
        }
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var properties = new Dictionary<string, string>
            {
                ["video_duration"] = _videoProgress.ToString()
            };
            EventTracker?.Log("unemployment_ins_getmyinsurance_click", properties);

            var profile = await _usersService?.GetUserProfileFromCacheAsync(cancellationToken);
            // The comparison is exact and case-sensitive. A null profile skips the dialog and goes
            // straight to premium selection.
            if (profile?.EmiratesIdStatus == "Missing")
            {
                var response = await _dialogService?.ShowRmtDialogAsync("Missing", "UnemploymentInsurance");
                if (response == DialogResponse.Ok)
                {
                    // These shared KYC parameters set up the ID flow for a new Emirates ID with
                    // passports disallowed, and make it finish back on this video screen.
                    NavigationServiceParameters.WizardFlow = WizardFlow.IloeUpdateEmiratesId;
                    NavigationServiceParameters.KYC.FinishDestinationKey = NavigationKeys.ILOE.ILOEVideo;
                    NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.New;
                    NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
                    NavigationServiceParameters.KYC.AllowPassport = false;

                    EventTracker?.Log(EventNames.ILOE.unemployment_ins_add_emirates_id);
                    await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
                }

                // Either dialog answer ends here, so premium selection is reached only on a later
                // Continue.
                return;
            }

            await NavigateToAsync(NavigationKeys.ILOE.ILOESelectPremium, NavigationLink.Simple);
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            // Back leads to the dashboard no matter which screen came before.
            await NavigateToAsync(NavigationKeys.Dashboard, NavigationLink.Simple);
        }

        public override void OnVideoProgress(int duration)
        {
            _videoProgress = duration;
        }

        protected override Task ExecuteToggleVideoLanguageCommandAsync()
        {
            if (VideoDetails != null)
            {
                // Picks the first video whose LanguageCode differs from the current one. With an
                // "en" and an "ar" video, "en" switches to "ar" and "ar" switches back to "en".
                // Equals here is case-sensitive.
                var videoDetails = EnumerableHelpers.Where(ILOEVideos, p => !p.LanguageCode.Equals(VideoDetails.LanguageCode))?.FirstOrDefault();
                if (videoDetails != null)
                {
                    VideoDetails = videoDetails;
                    RaisePropertyChanged(nameof(VideoDetails));

                    var properties = new Dictionary<string, string>
                    {
                        ["Video_language"] = VideoDetails?.LanguageCode
                    };
                    EventTracker?.Log(EventNames.ILOE.unemployment_ins_changelanguage_click, properties);
                }
            }

            return Task.CompletedTask;
        }
    }
}
