/*
 * List view model contract that combines the base view model and lifecycle contracts with a
 * read-only IsRefreshing flag and an IAsyncCommand for refreshing.
 */
using System.ComponentModel;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;

namespace BelteZo.Base.ViewModels
{
    public interface IListViewModelBase : IViewModelBase, ILifeCycleViewModelBase, INotifyPropertyChanged
    {
        bool IsRefreshing { get; }

        IAsyncCommand RefreshAsyncCommand { get; }
    }
}
