using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace SOLTALIX.Presentation
{
    /// <summary>
    /// Shows a sequence of strings as text, one a line. One way only.
    /// </summary>
    public class LinesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var lines = value as IEnumerable<string>;
            return lines == null ? string.Empty : string.Join(Environment.NewLine, lines);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
