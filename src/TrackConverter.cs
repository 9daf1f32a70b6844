/*
 * Base for converters from a Track to a string. Any value that is not a track, null included,
 * returns null, so subclasses only receive real tracks. ConvertBack throws
 * NotImplementedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    abstract class TrackConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Track track = value as Track;
            if (track == null)
            {
                return null;
            }

            return ConvertInternal(track);
        }

        protected abstract string ConvertInternal(Track track);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
