/*
 * Base for multi-binding converters that need a disc together with the disc type to show. The
 * binding must supply the OpticalMedia first and a DiscType second. If either value has another
 * type, null is returned and the subclass is not called.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    abstract class OpticalMediaMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The values array needs at least two entries, because indexing a shorter array throws
            // before these type checks run.
            if (values[0] is OpticalMedia && values[1] is DiscType)
            {
                OpticalMedia disc = (OpticalMedia)values[0];
                DiscType discType = (DiscType)values[1];

                return ConvertInternal(disc, discType);
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        protected abstract string ConvertInternal(OpticalMedia disc, DiscType discType);
    }
}
