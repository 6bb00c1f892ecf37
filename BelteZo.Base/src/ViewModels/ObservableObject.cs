/*
 * Base class for bindable objects: property setters call Set, which stores the value and raises
 * PropertyChanged under the caller's name only when the value changed or forceSet is true.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BelteZo.Base.ViewModels
{
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void Set<T>(ref T field, T newValue, bool forceSet = false, [CallerMemberName] string propertyName = null)
        {
            // A blank name also leaves the field unassigned.
            if (string.IsNullOrWhiteSpace(propertyName))
                return;

            // Two nulls count as unchanged; otherwise the stored value's Equals decides.
            if (forceSet || (field == null && newValue != null) || (field != null && !field.Equals(newValue)))
            {
                field = newValue;
                RaisePropertyChanged(propertyName);
            }
        }
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
