/*
 * Core view model contract layered on the lifecycle contract, exposing a navigation key, busy
 * flag, title and error handler, plus ReloadAsync and CancelAllTasks.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using BelteZo.Base.ErrorManagement;

namespace BelteZo.Base.ViewModels
{
    public interface IViewModelBase : ILifeCycleViewModelBase, INotifyPropertyChanged
    {
        /// <summary>
        /// This is a string, the same type as the screen keys that
        /// INavigationService.NavigateToAsync takes.
        /// </summary>
        string NavigationKey { get; }

        bool IsBusy { get; }

        string Title { get; }

        IErrorHandler ErrorHandler { get; }

        Task ReloadAsync();

        void CancelAllTasks();
    }
}
