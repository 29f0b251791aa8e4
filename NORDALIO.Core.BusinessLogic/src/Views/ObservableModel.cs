/*
 * Gives view models one SetProperty helper that stores a value and raises PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NORDALIO.Core.BusinessLogic.Models.Views
{
    /// <summary>
    /// Base of the models whose edits show on screen while bound.
    /// </summary>
    public abstract class ObservableModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns false and raises nothing when the value is equal under the type's default
        /// equality, so setting the same text twice notifies once. CallerMemberName fills in the
        /// calling property's name.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }
    }
}
