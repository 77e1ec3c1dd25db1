/*
 * Records each navigation that a site browser reports in an observable string list. The
 * constructor subscribes to the browser's navigation stream. Each value is appended, then a
 * Navigations property change is raised.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using SOLTALIX.Extensions;
using SOLTALIX.Presentation;

namespace SOLTALIX.Communication.Controls.ViewModels
{
    public class NavigationLoggerViewModel : NotifyCollectionChangedBase, INavigationLoggerViewModel
    {
        private readonly ISiteBrowser siteBrowser;
        private readonly MultiThreadObservableCollection<string> navigations = new MultiThreadObservableCollection<string>();

        public NavigationLoggerViewModel(ISiteBrowser siteBrowser)
        {
            // Null is rejected before the subscription, which would otherwise dereference it.
            siteBrowser.EnsureNotNull();

            this.siteBrowser = siteBrowser;
            this.siteBrowser.WhenNavigated.Subscribe(navigation =>
            {
                Navigations.Add(navigation);
                PublishPropertyChanged("Navigations");
            });
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<string> Navigations
        {
            get { return this.navigations; }
        }

        private void PublishPropertyChanged(string propertyName)
        {
            // Copying the handler first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
