/*
 * Bindable state for one dashboard tip cell. Title, details, action text, navigation destination
 * and tip type each raise change notification through Set. The navigation command is assigned
 * after construction through SetNavigationCommand and raises no change notification, so it must be
 * set before a view binds to the cell.
 */
using BelteZo.Base.ViewModels;
using BelteZo.Base.Commands;
using System;

namespace BelteZo.Core.Modules.Dashboard.Cards.Tips
{
    public class TipCellViewModel : CellViewModelBase
    {
        private string _title;
        private string _details;
        private string _action;
        private string _navigationDestination;
        private TipCellType _tipCellType;

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        public string Details
        {
            get => _details;
            set => Set(ref _details, value);
        }

        public string Action
        {
            get => _action;
            set => Set(ref _action, value);
        }

        public string NavigationDestination
        {
            get => _navigationDestination;
            set => Set(ref _navigationDestination, value);
        }

        public TipCellType TipCellType
        {
            get => _tipCellType;
            set => Set(ref _tipCellType, value);
        }

        /// <summary>
        /// Stays null for any cell whose SetNavigationCommand is never called.
        /// </summary>
        public IAsyncCommand NavigateAsyncCommand { get; private set; }

        public void SetNavigationCommand(IAsyncCommand navigationCommand)
        {
            NavigateAsyncCommand = navigationCommand;
        }
    }
}
