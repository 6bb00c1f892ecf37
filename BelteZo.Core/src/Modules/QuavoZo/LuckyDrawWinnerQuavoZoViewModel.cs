/*
 * Loads the lucky draw winner details once when the page starts and exposes them through one
 * read-only property for binding. StartAsync logs the page-open event, holds the busy counter
 * across the service call, and sends any failure to the event tracker instead of throwing, so the
 * page stays open with no data.
 */
using System;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Models.QuavoZo;
using System.Threading;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class LuckyDrawWinnerQuavoZoViewModel : ViewModelBase
    {
        private readonly IQuavoZoService _quavoZoService;
        private LuckyDrawWinnerQuavoZo _luckyDrawWinnerQuavoZo;
        /// <summary>
        /// The setter is private and StartAsync writes the backing field directly, so change
        /// notification for this property comes only from the explicit RaisePropertyChanged call.
        /// </summary>
        public LuckyDrawWinnerQuavoZo LuckyDrawWinnerQuavoZo
        {
            get => _luckyDrawWinnerQuavoZo;
            private set => Set(ref _luckyDrawWinnerQuavoZo, value, false);
        }
        public override string NavigationKey => "LuckyDrawWinnerQuavoZo";
        public LuckyDrawWinnerQuavoZoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IQuavoZoService quavoZoService
            )
            : base(taskManagerFactory, navigationService)
        {
            _quavoZoService = quavoZoService;
        }
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker.Log("Quavozo_lucky_draw_winner_page_open");
            try
            {
                IncrementBusyCounter();
                _luckyDrawWinnerQuavoZo = await _quavoZoService.GetQuavoZoLuckyDrawWinnerDetails(cancellationToken);

            }
            catch (Exception exception)
            {
                await EventTracker.ErrorAsync(exception);
            }
            finally
            {
                // This runs on success and on failure, so the busy counter always drops back. The
                // change is raised only when a result arrived, so bindings are left untouched
                // after an exception or a null reply.
                DecrementBusyCounter();
                if (_luckyDrawWinnerQuavoZo != null)
                {
                    RaisePropertyChanged(nameof(LuckyDrawWinnerQuavoZo));
                }
            }
        }
    }
}
