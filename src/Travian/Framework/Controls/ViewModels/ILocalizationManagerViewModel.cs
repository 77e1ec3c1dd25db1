/*
 * Contract for binding UI to the offered cultures and the selected culture, with change
 * notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace SOLTALIX.Travian.Framework.Controls.ViewModels
{
    public interface ILocalizationManagerViewModel: INotifyPropertyChanged
    {
        IEnumerable<CultureInfo> AvailableLocalies { get; }
        CultureInfo CurrentCulture { get; set; }
    }
}
