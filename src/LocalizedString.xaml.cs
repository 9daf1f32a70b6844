using Ellemex.Framework.UXLibrary.Controls;
using System.Windows;
namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Holds a resource key and a value as plain string dependency properties, settable or bindable
    /// from XAML. Neither property is filled from the other here.
    /// </summary>
    public class LocalizedString : InvisibleHelperElement
    {
        public static readonly DependencyProperty ResourceKeyProperty = DependencyProperty.Register( 
        "ResourceKey", 
        typeof( string ), 
        typeof( LocalizedString ) );

        public string ResourceKey
        {
            get { return (string)GetValue( ResourceKeyProperty ); }
            set { SetValue( ResourceKeyProperty, value ); }
        }

        public static readonly DependencyProperty ResourceValueProperty = DependencyProperty.Register( 
        "ResourceValue", 
        typeof( string ), 
        typeof( LocalizedString ) );

        public string ResourceValue
        {
            get { return (string)GetValue( ResourceValueProperty ); }
            set { SetValue( ResourceValueProperty, value ); }
        }
    }
}
