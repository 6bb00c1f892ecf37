/*
 * Plays a video with numbered tips after a bill payment. It reads the payment response from the
 * navigation parameters and picks the video matching the stored video language, falling back to
 * the entry marked as default. The chosen language is saved back for next time. The time the
 * screen opened is recorded so that the Continue and change-language actions can log how long the
 * screen was active. Back navigation is disabled.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.BillPayments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.BillPayments
{
    public class NolVideoTipsViewModel : FullScreenVideoViewModelBase
    {
        /// <summary>
        /// Set each time StartAsync runs, and read by LogTotalScreenActiveTimeEvent.
        /// </summary>
        private DateTime _screenOpenTime;

        private IList<InstructionTip> _tips;
        public IList<InstructionTip> Tips { get => _tips; set => Set(ref _tips, value); }
        public BillProcessPaymentResponse PaymentResponse { get; private set; }

        public IAsyncCommand ChangeLanguageAsyncCommand { get; private set; }

        #region page config

        public override string NavigationKey => "NolVideoTips";

        #endregion

        public NolVideoTipsViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService) 
            : base(taskManagerFactory, navigationService)
        {
            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);
        }

        protected override string GetTitle() => base.GetTitle();

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            EventTracker?.Log("nol_video_screen_open", null);
            _screenOpenTime = DateTime.Now;
            // Any exception while reading the response is only logged, and CanContinue is then not
            // set.
            try
            {
                VideoDetails videoDetails = null;
                PaymentResponse = NavigationService.GetParameter<BillProcessPaymentResponse>("BillProcessPaymentResponse");
                // Without a successful response the page shows nothing and CanContinue is not set
                // to true.
                if (PaymentResponse?.SuccessResponse == null)
                {
                    return;
                }
  
                if (LocalizationHelpers.CurrentVideoCulture != null)
                {
                    videoDetails = PaymentResponse.SuccessResponse.Video?
                        .AsQueryable()
                        .Where(p => p.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture)).FirstOrDefault();
                }

                // When no video matches the current language, or no language is set, the first
                // entry with IsDefault true is used instead.
                if (videoDetails == null)
                {
                    videoDetails = PaymentResponse.SuccessResponse.Video?.AsQueryable().Where(p => p.IsDefault == true).FirstOrDefault();
                }

                if (videoDetails != null)
                {
                    // The chosen video's language becomes the current one, so the default pick is
                    // kept when the page is opened again.
                    LocalizationHelpers.CurrentVideoCulture = videoDetails.LanguageCode;
                    VideoDetails = videoDetails;
                    RaisePropertyChanged(nameof(VideoDetails));
                }

                if (PaymentResponse.SuccessResponse.Tips.Any())
                {
                    SetupTips();
                }

                CanContinue = true;
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Back is overridden to complete without navigating, so the user leaves only through
        /// Continue or the language change.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The length argument is ignored and 0 is always passed to the base.
        /// </summary>
        public override void OnPlayVideo(int length = 0)
        {
            base.OnPlayVideo(0);
            EventTracker?.Log("nol_video_started_playing", null);
        }

        private void SetupTips()
        {
            Tips = new List<InstructionTip>();

            // Tips are numbered from 1, so three tips get indexes 1, 2 and 3.
            for (var i = 0; i < PaymentResponse?.SuccessResponse?.Tips.Count; i++)
            {
                Tips.Add(new InstructionTip()
                {
                    Index = i+1,
                    Description = PaymentResponse?.SuccessResponse?.Tips[i],
                });
            }
        }

        private async Task ExecuteChangeLanguageCommandAsync()
        {
            LogTotalScreenActiveTimeEvent();
            EventTracker?.Log("nol_video_change_language_click", null);
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            // The language screen comes back here as a new root, so returning means a fresh start with a new open
            // time.
            await NavigateToAsync("SelectLanguage", NavigationLink.Simple);
        }

        /// <summary>
        /// Elapsed seconds are rounded to two places, so 12.3456 is logged as "12.35", and the text
        /// follows the current culture's decimal separator. A failure here is passed to
        /// ErrorHandler and does not stop the caller's navigation.
        /// </summary>
        private void LogTotalScreenActiveTimeEvent()
        {
            try
            {
                double screenElapsedSeconds = Math.Round((DateTime.Now - _screenOpenTime).TotalSeconds, 2);
                var customParams = new Dictionary<string, string>
                {
                    ["Time"] = screenElapsedSeconds.ToString()
                };

                EventTracker?.Log("nol_video_screen_active_time", customParams);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleErrorAsync(ex, CancellationToken.None);
            }
        }

        /// <summary>
        /// The active time is logged before leaving for the Dashboard.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            LogTotalScreenActiveTimeEvent();
            await NavigateToAsync("Dashboard", NavigationLink.Simple);
        }
    }
}
