/*
 * View model contract for presenting modals, adding a parameterless awaitable OnModalResultAsync
 * to the base and lifecycle contracts.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace BelteZo.Base.ViewModels
{
    public interface IModalPresenterViewModelBase : IViewModelBase, ILifeCycleViewModelBase, INotifyPropertyChanged
    {
        Task OnModalResultAsync();
    }
}
