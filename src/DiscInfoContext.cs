using System.Collections.Generic;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Data context of the disc info dialog, holding the burn context and engine the bindings read.
    /// </summary>
    class DiscInfoContext : NotifyingObject
    {
        BurnContext context;
        OpticalDevice followedDevice;

        public BurnContext burnContext { get { return context; } set { context = value; context.PropertyChanged += ( sender, e ) => FollowTargetDevice(); FollowTargetDevice(); } }

        public BurnEngine burnEngine { get; set; }

        public List<OpticalDevice> Devices { get { return burnEngine.Devices; } }

        /// <summary>
        /// The disc in the target device, as a new list of none or one on each change: the default
        /// view of a list that goes from empty to one item has no current item for Items/ to read.
        /// </summary>
        public OpticalMedia[] Items
        {
            get { return context?.TargetDevice?.Media == null ? new OpticalMedia[ 0 ] : new[] { context.TargetDevice.Media }; }
        }

        void FollowTargetDevice()
        {
            if( followedDevice != context.TargetDevice )
            {
                if( followedDevice != null )
                {
                    followedDevice.PropertyChanged -= DeviceChanged;
                }
                followedDevice = context.TargetDevice;
                if( followedDevice != null )
                {
                    followedDevice.PropertyChanged += DeviceChanged;
                }
                Notify( nameof( Items ) );
            }
        }

        void DeviceChanged( object sender, System.ComponentModel.PropertyChangedEventArgs e )
        {
            Notify( nameof( Items ) );
        }
    }
}
