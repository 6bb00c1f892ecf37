/*
 * Builds the tips list for a card request screen from one localized string. StartAsync splits the
 * string on '#', wraps each part in a numbered cell view model and then publishes the list. The
 * screen title comes from a second localized string.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.Commands;
using BelteZo.Localization;
using BelteZo.Core.Modules.Dashboard.Cards;

namespace BelteZo.Core.Modules.Profile
{
    public class RequestNewCardTipCellViewModel : CellViewModelBase
    {
        /// <summary>
        /// Zero-based position of the tip within the split string, fixed at construction.
        /// </summary>
        public readonly int Index;

        public RequestNewCardTipCellViewModel(int index, string text)
        {
            Index = index;
            Text = text;
        }
    }

    public class RequestCardViewModel : ViewModelBase
    {
        private List<RequestNewCardTipCellViewModel> _tips;

        public List<RequestNewCardTipCellViewModel> Tips
        {
            get { return _tips; }
            private set { Set(ref _tips, value); }
        }

        public override string NavigationKey
        {
            get { return "RequestCard"; }
        }

        public RequestCardViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {        
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // The list is rebuilt on every start, so re-entering the screen does not add duplicate
            // tips; the field is set directly, so the change notification is raised by hand below.
            _tips = new List<RequestNewCardTipCellViewModel>();

            // Example: "A#B" gives two cells, (0, "A") and (1, "B"); a string with no '#' gives a
            // single cell.
            var tips = LocalizationHelpers.GetString("Tips_RequestNewCard").Split('#');

            if (tips.Any())
            {
                for (var i = 0; i < tips.Length; i++)
                {
                    _tips.Add(new RequestNewCardTipCellViewModel(i, tips[i]));
                }
            }

            RaisePropertyChanged(nameof(Tips));
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("CTA_RequestReplacementCard");
        }
    }
}
