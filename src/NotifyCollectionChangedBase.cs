/*
 * Base class that lets subclasses raise CollectionChanged. The handler is copied to a local before
 * the null check, so an unsubscribe between the check and the call cannot turn it null.
 */
using System.Collections.Specialized;

namespace SOLTALIX
{
    public abstract class NotifyCollectionChangedBase : INotifyCollectionChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected void PublishCollectionChanged (NotifyCollectionChangedEventArgs args)
        {
            var collectionChanged = CollectionChanged;
            if (collectionChanged != null) {
                collectionChanged (this, args);
            }
        }
    }
}
