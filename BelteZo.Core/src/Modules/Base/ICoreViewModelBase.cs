/*
 * Shared shape of core view models: it combines the base, lifecycle and property-change contracts
 * with a continue gate, an event tracker, and continue, back and resume-to commands.
 */
using System.ComponentModel;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.ViewModels;

namespace BelteZo.Core.Modules.Base
{
    public interface ICoreViewModelBase : IViewModelBase, ILifeCycleViewModelBase, INotifyPropertyChanged
    {
        bool CanContinue { get; }

        IEventTrackingManager EventTracker { get; }

        IAsyncCommand ContinueAsyncCommand { get; }

        IAsyncCommand GoBackAsyncCommand { get; }

        IAsyncCommand<string> ResumeToAsyncCommand { get; }
    }
}
