using System.Windows;
using System.Windows.Data;

namespace Ellemex.Framework.Burn.ViewModel
{
    /// <summary>
    /// An invisible element of a view: when it loads, the engine of its DataContext (its
    /// "burnEngine") re-reads its drives, so the view shows the discs as they are.
    /// </summary>
    public class OpticalDevicesViewLocator : FrameworkElement
    {
        static readonly DependencyProperty EngineProperty = DependencyProperty.Register( "Engine", typeof( BurnEngine ), typeof( OpticalDevicesViewLocator ) );

        public OpticalDevicesViewLocator()
        {
            Visibility = Visibility.Collapsed;
            SetBinding( EngineProperty, new Binding( "burnEngine" ) );
            Loaded += ( sender, e ) => ( GetValue( EngineProperty ) as BurnEngine )?.RefreshDevices();
        }
    }
}
