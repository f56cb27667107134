/*
 * Adds bulk insert and remove to a Caliburn.Micro bindable collection, running the work on the UI
 * thread with notifications switched off and then announcing it as one change. Both methods save
 * IsNotifying, change the list through the base insert and remove calls, and restore the saved
 * flag. They then raise Count, Item[] and a Reset collection change, so listeners rebuild once
 * instead of reacting to each item.
 */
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
        /// Inserts all items with notifications suspended, then raises a single Reset event.
        /// </summary>
        public override void AddRange(IEnumerable<T> items)
        {
            OnUIThread(() =>
            {
                var notifying = IsNotifying;
                IsNotifying = false;
                // Items are appended in order, so with 3 existing items two new ones land at
                // indexes 3 and 4.
                var insertIndex = Count;
                // Materialised once before inserting.
                IList<T> list = items as IList<T> ?? items.ToList();
                foreach (var item in list)
                {
                    InsertItemBase(insertIndex, item);
                    ++insertIndex;
                }

                // Restoring the saved value rather than true keeps whatever setting the caller
                // had.
                IsNotifying = notifying;
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            });

        }

        /// <summary>
        /// Removes each item's first occurrence and skips items not present, then raises a single
        /// Reset event.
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
                          // IndexOf uses default equality, so removing [a] from [a, b, a] leaves
                          // [b, a].
                          var indexOfItem = IndexOf(item);
                          if (indexOfItem >= 0)
                              RemoveItemBase(indexOfItem);
                      }

                      IsNotifying = notifying;
                      OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                      OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                      OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                  });
        }
    }
}
