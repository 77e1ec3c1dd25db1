/*
 * Defines a view model that exposes navigation strings and raises collection and property change
 * notifications.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace SOLTALIX.Communication.Controls.ViewModels
{
    public interface INavigationLoggerViewModel : INotifyCollectionChanged, INotifyPropertyChanged
    {
        ObservableCollection<string> Navigations { get; }
    }
}
