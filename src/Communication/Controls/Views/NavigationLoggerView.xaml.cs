/*
 * Hosts the navigation log view and binds it to a supplied view model.
 */
using SOLTALIX.Communication.Controls.ViewModels;
using SOLTALIX.Extensions;

namespace SOLTALIX.Communication.Controls.Views
{
    // Interaction logic for NavigationLoggerView.xaml
    public partial class NavigationLoggerView
    {
        /// <summary>
        /// Lets markup create the view without a view model, leaving DataContext unset.
        /// </summary>
        public NavigationLoggerView()
        {
            InitializeComponent();
        }

        public NavigationLoggerView(INavigationLoggerViewModel navigationLoggerViewModel)
        {
            navigationLoggerViewModel.EnsureNotNull();
            InitializeComponent();
            DataContext = navigationLoggerViewModel;
        }

        /// <summary>
        /// Scrolling to the end after each text change keeps the newest entries in view.
        /// </summary>
        private void TextBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            (sender as System.Windows.Controls.TextBox).ScrollToEnd();
        }
    }
}
