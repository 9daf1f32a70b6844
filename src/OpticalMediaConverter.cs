/*
 * Base for single-value converters that turn an OpticalMedia into a string. Any other input, null
 * included, returns null, so subclasses never receive a null disc. Converting back throws
 * NotImplementedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    abstract class OpticalMediaConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            OpticalMedia disc = value as OpticalMedia;
            if(disc == null) {
                return null;
            }

            return ConvertInternal(disc);
        }

        protected abstract string ConvertInternal(OpticalMedia disc);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
