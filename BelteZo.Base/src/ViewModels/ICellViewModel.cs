/*
 * Cell view model contract that declares PropertyChanged itself, without inheriting
 * INotifyPropertyChanged, plus a Cleanup hook.
 */
using System.ComponentModel;

namespace BelteZo.Base.ViewModels
{
    public interface ICellViewModel
    {
        event PropertyChangedEventHandler PropertyChanged;

        void Cleanup();
    }
}
