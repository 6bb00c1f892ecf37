/*
 * Plays an EWA explainer video and holds back continue until the screen has been visible for a set
 * time. StartAsync takes the eligibility result passed through navigation, records the earned
 * salary days, selects the default video and starts a one-second timer whose ticks finally enable
 * continue. Progress callbacks track the furthest second reached. Back and continue each log that
 * figure, stop and discard the timer, and then navigate to the dashboard or the amount screen.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Timers;

using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models.EWA;

namespace BelteZo.Core.Modules.EWA;

public class EWAVideoViewModel : FullScreenVideoViewModelBase
{
    private int _secondsWatched;
    private int _screenDurationElapsed;
    private System.Timers.Timer _timer;
    private EWAVideoType _videoType;

    /// <summary>
    /// This is kept after start so the language toggle can choose from the same video list.
    /// </summary>
    private EWAEligibilityResponse _eligibility;

    public override string NavigationKey => "EWAVideo";

    public EWAVideoViewModel(
        ITaskManagerFactory taskManagerFactory,
        INavigationService navigationService) : base(taskManagerFactory, navigationService)
    {
    }

    public override void OnVideoProgress(int duration)
    {
        // Keeps the furthest position reported, so seeking backwards does not lower the logged
        // seconds watched.
        if (duration > _secondsWatched)
        {
           _secondsWatched = duration;
        }
    }

    //How many seconds the screen must be visible before the next button is shown
    private int _mustWatchNumberOfSeconds = 30;

    protected async override Task StartAsync(CancellationToken cancellationToken)
    {
        await base.StartAsync(cancellationToken);

        _eligibility = NavigationService.GetParameter<EWAEligibilityResponse>("EligibilityCheckResult");

        // Without an eligibility result no video is chosen and the timer never starts, so this
        // view model never enables continue by itself.
        if (_eligibility is null)
            return;

        // This is copied into the shared static NavigationServiceParameters.EWA, so the value
        // outlives this view model.
        BelteZo.Models.NavigationServiceParameters.EWA.EWAEarnedSalaryDays = _eligibility.EarnedSalaryDays;

        // Only a video flagged IsDefault is chosen; if none is flagged, VideoDetails keeps
        // whatever value it already had.
        var video = _eligibility.Video?.AsQueryable().Where(p => p.IsDefault == true).FirstOrDefault();

        if(video is not null)
        {
            VideoDetails = video;
            RaisePropertyChanged(nameof(VideoDetails));
        }

        _videoType = EWAVideoType.Default;

        StartTimer();

    }

    protected async override Task ExecuteGoBackCommandAsync()
    {
        //Log that back was pressed on the screen
        var eventProperties = new Dictionary<string, string>()
        {
            {"Video Type", _videoType.ToString()}
        };
        EventTracker?.Log("EWA_video_back", eventProperties);

        LogVideoWatchTimeEvent();

        CleanupTimer();

        await NavigateToAsync("Dashboard", NavigationLink.Simple);
    }

    protected async override Task ExecuteToggleVideoLanguageCommandAsync()
    {
        if (VideoDetails is not null)
        {
            // Takes the first listed video whose language differs from the current one. With two
            // languages this flips between them; with more, it always picks the earliest one that
            // differs.
            var video = _eligibility?.Video?.AsQueryable().Where(p => p.LanguageCode.Equals(VideoDetails.LanguageCode) == false).FirstOrDefault();
            if (video is not null)
            {
                VideoDetails = video;
                RaisePropertyChanged(nameof(VideoDetails));

                //Anytime the language is changed, track that the language was switched
                //so that we can gain further insights on usage pattens as to what language the users perfer
                var eventProperties = new Dictionary<string, string>()
                {
                    {"Switched Language", VideoDetails?.LanguageCode},
                    {"Video Type", _videoType.ToString()}
                };

                EventTracker?.Log("EWA_video_switchlanguage", eventProperties);
            }
        }
        await Task.CompletedTask;
    }

    protected async override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
    {
        //Take the customer to the required EWA Screen
        //Log that getmoney was pressed on the screen
        var eventProperties = new Dictionary<string, string>()
        {
            {"Video Type", _videoType.ToString()}
        };
        EventTracker?.Log("EWA_getmoney", eventProperties );
        EventTracker?.Log("EWA_video_getmoney");

        LogVideoWatchTimeEvent();

        CleanupTimer();

        var destination =  "EWAAmount";      
        await NavigateToAsync(destination, NavigationLink.Simple);
        
    }


    //Track how long the screen has been visible, so the next button is shown only after the required time.
    private void StartTimer()
    {
        // Stopping first means a repeated start reuses the existing timer instead of creating a
        // second one.
        StopTimer();
        if (_timer == null)
        {
            // Elapsed fires on a thread-pool thread because no SynchronizingObject is set, so
            // CanContinue is changed off the UI thread.
            _timer = new System.Timers.Timer
            {
                Interval = 1000
            };
            _timer.Elapsed += OnTimerElapsed;
        }

        _timer.Enabled = true;
    }

    private void StopTimer()
    {
        if (_timer != null)
        {
            _timer.Enabled = false;
        }
    }

    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        // The check comes before the increment, so ticks 1 to 30 raise the count to 30 and tick 31
        // enables continue, about 31 seconds after start.
        if (_screenDurationElapsed >= _mustWatchNumberOfSeconds)
        {
            CanContinue = true;
            StopTimer();
        }
        else
            _screenDurationElapsed++;
    }

    private void CleanupTimer()
    {
        StopTimer();
        // Resetting the count and dropping the timer means a later StartTimer begins from zero
        // with a fresh timer. The handler is detached first so the old timer no longer calls into
        // this view model.
        _screenDurationElapsed = 0;

        if (_timer != null)
        {
            _timer.Elapsed -= OnTimerElapsed;
        }

        _timer = null;
    }

    /// <summary>
    /// Both exits call this before the timer cleanup; it sends the language, the furthest second
    /// reached and the video type.
    /// </summary>
    private void LogVideoWatchTimeEvent()
    {
        //Log that a portion of the video was watched by the user
        var eventProperties = new Dictionary<string, string>()
        {
            {"Language", VideoDetails?.LanguageCode},
            {"Seconds Watched", _secondsWatched.ToString()},
            {"Video Type", _videoType.ToString()}
        };
        EventTracker?.Log("EWA_video_watch", eventProperties);

    }
}
