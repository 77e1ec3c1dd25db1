/*
 * Builds a gray language menu with one checkable entry per offered culture, labelled with the
 * culture's native name. Picking an entry sets the view model's current culture, updates the check
 * marks so only that entry stays checked, and then shows a message box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SOLTALIX.Extensions;
using SOLTALIX.Travian.Framework.Controls.Resources;
using SOLTALIX.Travian.Framework.Controls.ViewModels;
using Microsoft.Practices.Prism.Commands;

namespace SOLTALIX.Travian.Framework.Controls.Views
{
    /// <summary>
    /// Language submenu built once from the available cultures; the checked item reflects the
    /// current culture.
    /// </summary>
    public class LanguageMenuView : MenuItem
    {
        private readonly ILocalizationManagerViewModel localizationManagerViewModel;

        public LanguageMenuView(ILocalizationManagerViewModel localizationManagerViewModel)
        {
            this.Background = Brushes.Gray;
            this.Foreground = Brushes.White;

            localizationManagerViewModel.EnsureNotNull();
            this.localizationManagerViewModel = localizationManagerViewModel;

            this.Header = FrameworkMenuResources.LanguageText;
            // A culture set outside this menu leaves the check marks unchanged, because only
            // ChangeCulture updates them.
            foreach (var cultureInfo in localizationManagerViewModel.AvailableLocalies)
            {
                // All entries share one handler, ChangeCulture, and their CommandParameter tells
                // it which culture was picked.
                this.Items.Add(new MenuItem
                    {
                        Background = Brushes.Gray,
                        Foreground = Brushes.White,
                        Header = cultureInfo.NativeName,
                        Command = new DelegateCommand<System.Globalization.CultureInfo>(ChangeCulture),
                        CommandParameter = cultureInfo,
                        IsCheckable = true,
                        IsChecked = cultureInfo.Equals(localizationManagerViewModel.CurrentCulture)
                    });
            }
        }

        /// <summary>
        /// Runs when any entry is clicked and receives that entry's CultureInfo.
        /// </summary>
        private void ChangeCulture(System.Globalization.CultureInfo newCulture)
        {
            this.localizationManagerViewModel.CurrentCulture = newCulture;
            // A checkable item toggles itself on a click: only the new culture's item stays checked.
            foreach (MenuItem item in this.Items)
            {
                item.IsChecked = newCulture.Equals(item.CommandParameter);
            }
            // The message appears after every pick, even when the current culture is picked again.
            MessageBox.Show(FrameworkMenuResources.MessageText);
        }
    }
}
