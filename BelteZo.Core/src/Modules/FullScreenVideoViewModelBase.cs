/*
 * Base for full-screen video screens: the video player reports play, pause, progress, finish,
 * error and timeout through these virtual hooks, which subclasses override. Each start clears
 * IsVideoRenderingStarted and sets CanContinue from CanContinueEnabledByDefault. Finishing the
 * video always enables Continue.
 */
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Models;

namespace BelteZo.Core.Modules
{
    public abstract class FullScreenVideoViewModelBase : ViewModelBase, IVideoEventTrackingManager
    {
        public IAsyncCommand ChangeVideoLanguageAsyncCommand { get; }
        public IAsyncCommand SelectVideoLanguageAsyncCommand { get; }

        public VideoDetails VideoDetails { get; protected set; }
        public bool IsVideoRenderingStarted { get; set; }

        /// <summary>
        /// A subclass returning false keeps Continue disabled after start until OnVideoFinished
        /// sets it to true.
        /// </summary>
        protected virtual bool CanContinueEnabledByDefault => true;

        public FullScreenVideoViewModelBase(ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            // Bound to the toggle hook, which does nothing unless a subclass overrides it.
            ChangeVideoLanguageAsyncCommand = Command.Async(ExecuteToggleVideoLanguageCommandAsync);
        }

        public virtual void OnPlayVideo(int length = 0) { }

        public virtual void OnPauseVideo(int currentVideoPosition, int totalVideoDuration) { }

        public virtual void OnVideoFinished()
        {
            CanContinue = true;
        }

        public virtual void OnVideoProgress(int duration) { }

        public virtual void OnError() { }

        public virtual void OnTimeOut(string reason = null) { }

        protected override async Task StartAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Cleared on every start, before the base start runs.
            IsVideoRenderingStarted = false;

            await base.StartAsync(cancellationToken);

            // Applied only after the base start has completed.
            CanContinue = CanContinueEnabledByDefault;
        }

        /// <summary>
        /// Continue does nothing here unless a subclass overrides it.
        /// </summary>
        protected override Task ExecuteContinueCommandAsync(System.Threading.CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        protected virtual Task ExecuteToggleVideoLanguageCommandAsync()
        {
            return Task.CompletedTask;
        }
    }
}
