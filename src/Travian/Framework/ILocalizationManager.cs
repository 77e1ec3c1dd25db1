/*
 * Contract exposing the cultures the application offers and the current culture, with change
 * notifications through INotifyPropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace SOLTALIX.Travian.Framework
{
    public interface ILocalizationManager : INotifyPropertyChanged
    {
        IEnumerable<CultureInfo> AvailableLocalies { get; }
        CultureInfo CurrentCulture { get; set; }
    }
}
