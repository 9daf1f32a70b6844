/*
 * Base for converters from an AbstractSession to a string. Any other value, null included, returns
 * null before reaching the subclass, and converting back throws NotImplementedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    abstract class SessionConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            AbstractSession session = value as AbstractSession;
            if(session == null) {
                return null;
            }

            return ConvertInternal(session);
        }

        protected abstract string ConvertInternal(AbstractSession session);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
