using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;

namespace Osprey.Light.Client.Common
{
    public class BindableCollectionWithRange<T> : BindableCollection<T>
    {
        /// <summary>
        /// Inserts all items with notifications suspended, then raises a single Add event carrying
        /// the whole list.
        /// </summary>
        public override void AddRange(IEnumerable<T> items)
        {
            OnUIThread(() =>
            {
                var notifying = IsNotifying;
                IsNotifying = false;
                var insertIndex = Count;
                // Materialised once so the enumerable is not enumerated twice, once to insert and
                // once for the event.
                IList<T> list = items as IList<T> ?? items.ToList();
                foreach (var item in list)
                {
                    InsertItemBase(insertIndex, item);
                    ++insertIndex;
                }

                // The previous notification state is restored rather than forced on, so an already
                // suspended collection stays silent.
                IsNotifying = notifying;
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, list as IList));
            });

        }

        /// <summary>
        /// Removes each item's first occurrence and skips items not present, yet the Remove event
        /// still lists every requested item.
        /// </summary>
        public override void RemoveRange(IEnumerable<T> items)
        {
            OnUIThread(() =>
                  {
                      var notifying = IsNotifying;
                      IsNotifying = false;
                      IList<T> list = items as IList<T> ?? items.ToList();
                      foreach (var item in list)
                      {
                          var indexOfItem = IndexOf(item);
                          if (indexOfItem >= 0)
                              RemoveItemBase(indexOfItem);
                      }

                      IsNotifying = notifying;
                      OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                      OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, list as IList));
                  });
        }
    }
}
