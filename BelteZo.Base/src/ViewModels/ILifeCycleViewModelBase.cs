/*
 * Lifecycle contract for view models that pairs a Start call with a Cleanup call, on top of
 * INotifyPropertyChanged notifications.
 */
using System.ComponentModel;

namespace BelteZo.Base.ViewModels
{
    public interface ILifeCycleViewModelBase : INotifyPropertyChanged
    {
        void Start();

        void Cleanup();
    }
}
