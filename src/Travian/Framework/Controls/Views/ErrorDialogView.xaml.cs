/*
 * Code-behind for the error dialog view; it only loads the XAML-defined content.
 */
using System.Windows.Controls;

namespace SOLTALIX.Travian.Framework.Controls.Views
{
    public partial class ErrorDialogView : UserControl
    {
        public ErrorDialogView()
        {
            this.InitializeComponent();
        }
    }
}
