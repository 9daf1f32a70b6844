/*
 * Base for multi-binding track converters. The binding passes the Track first and a format string
 * second. If either is missing or has another type, null is returned, so both reach the subclass
 * non-null. ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    abstract class TrackMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Track track = values[0] as Track;
            string format = values[1] as string;

            if (track == null || format == null)
            {
                return null;
            }

            return ConvertInternal(track, format);
        }
        protected abstract string ConvertInternal(Track track, string format);
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
