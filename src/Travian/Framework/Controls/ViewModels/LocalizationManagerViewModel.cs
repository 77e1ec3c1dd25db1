/*
 * Adapts an ILocalizationManager for binding: both properties read and write straight through to
 * the manager, and every PropertyChanged the manager raises is raised again by this view model
 * under the same property name.
 */
using System.Collections.Generic;
using System.Globalization;
using SOLTALIX.Extensions;

namespace SOLTALIX.Travian.Framework.Controls.ViewModels
{
    public class LocalizationManagerViewModel: NotifyPropertyChangedBase, ILocalizationManagerViewModel
    {
        private readonly ILocalizationManager localizationManager;

        public LocalizationManagerViewModel(ILocalizationManager localizationManager)
        {
            localizationManager.EnsureNotNull();
            this.localizationManager = localizationManager;
            // The manager's event keeps a reference to this view model through the lambda, so it
            // stays alive as long as the manager does.
            localizationManager.PropertyChanged += (o, e) => PublishPropertyChanged(e.PropertyName);
        }

        public IEnumerable<CultureInfo> AvailableLocalies
        {
            get { return this.localizationManager.AvailableLocalies; }            
        }

        public CultureInfo CurrentCulture
        {
            get { return this.localizationManager.CurrentCulture; }

            // No notification is raised here; any that follows comes from the manager through the
            // forwarder.
            set { this.localizationManager.CurrentCulture = value; }
        }
    }
}
