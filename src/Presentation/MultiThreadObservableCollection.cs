using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;

namespace SOLTALIX.Presentation
{
    /// <summary>
    /// Raises its change events on the synchronization context it was created on, so items added
    /// from another thread reach bindings on the UI thread. Without a context they are raised at
    /// once.
    /// </summary>
    public class MultiThreadObservableCollection<T> : ObservableCollection<T>
    {
        private readonly SynchronizationContext synchronizationContext = SynchronizationContext.Current;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            RaiseOnContext(() => base.OnCollectionChanged(e));
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            RaiseOnContext(() => base.OnPropertyChanged(e));
        }

        private void RaiseOnContext(Action raise)
        {
            if (synchronizationContext == null || synchronizationContext == SynchronizationContext.Current)
            {
                raise();
                return;
            }

            // Sent, not posted, so the change is seen before the next one is made.
            synchronizationContext.Send(state => raise(), null);
        }
    }
}
