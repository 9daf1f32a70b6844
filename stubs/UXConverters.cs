// Replacement for the converters of the maker's UX framework that Burn.UI's views use by key;
// UXResources.xaml holds them under those keys for a host to merge into its resources.
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Data;

namespace Ellemex.Framework.UXLibrary.Converters
{
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert( object value, Type targetType, object parameter, CultureInfo culture );

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>true gives Visible, anything else Hidden.</summary>
    public class BoolToHiddenConverter : OneWayConverter
    {
        public override object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            return true.Equals( value ) ? Visibility.Visible : Visibility.Hidden;
        }
    }

    /// <summary>No content (null or an empty string) gives Collapsed, else Visible.</summary>
    public class ContentToVisibilityConverter : OneWayConverter
    {
        public override object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            return value == null || "".Equals( value ) ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    /// <summary>Visible when the value's type has the name in the parameter ("prefix:Name" or "Name").</summary>
    public class ObjectTypeToVisibilityConverter : OneWayConverter
    {
        public override object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            return value != null && value.GetType().Name == ( (string)parameter ).Split( ':' ).Last() ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>The string under the key in the parameter, from the ResourceManager in the value.</summary>
    public class LocalizedStringValueConverter : OneWayConverter
    {
        public override object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            return ( value as ResourceManager )?.GetString( (string)parameter );
        }
    }

    /// <summary>Visible when every value is Visible, else Collapsed.</summary>
    public class VisibilityBinaryAndMulti : IMultiValueConverter
    {
        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            return values.All( value => Visibility.Visible.Equals( value ) ) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            throw new NotSupportedException();
        }
    }
}
