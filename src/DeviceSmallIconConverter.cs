/*
 * Maps an OpticalDevice to the pack URI of its small recorder icon in the Burn.UI assembly, and
 * maps anything else to null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI {
    class DeviceSmallIconConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            OpticalDevice device = value as OpticalDevice;
            if (device == null) return null;

            string retVal = "pack://application:,,,/Burn.UI;Component/RecorderIconsSmall/";

            // The checks run from image recorder to BD to DVD. A device flagged as both BD and DVD
            // therefore gets the BD icon, and a device with none of the flags falls back to the CD
            // icon.
            if (device.IsImageRecorder)
            {
                retVal += "Image_RecorderSmall.png";
            }
            else if (device.IsBDRecorder)
            {
                retVal += "BD_RecorderSmall.png";
            }
            else if (device.IsDVDRecorder)
            {
                retVal += "DVD_RecorderSmall.png";
            }
            else
            {
                retVal += "CD_RecorderSmall.png";
            }

            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
