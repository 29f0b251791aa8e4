/*
 * Adds change events to Dictionary so that bound views refresh on indexer writes; every other
 * member is the base class's.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace NORDALIO.Core.BusinessLogic.Helpers
{
    /// <summary>
    /// A dictionary whose writes through the indexer raise change events, so bound views update.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Declared new, so it hides the base indexer rather than overriding it. Only calls typed
        /// as ObservableDictionary reach it, and writes through a Dictionary or IDictionary
        /// reference, Add, Remove or Clear raise no event.
        /// </summary>
        public new TValue this[TKey key]
        {
            get => base[key];
            set
            {
                base[key] = value;
                // Reset, because no position is given, so listeners reread the whole collection.
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                // "Item[]" is the property name that indexer bindings listen on.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            }
        }
    }
}
