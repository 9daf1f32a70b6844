/*
 * Builds a device's display name from drive letter, vendor and product, such as "E: Vendor Model".
 * Anything that is not an OpticalDevice gives null.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class DeviceNameConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            OpticalDevice device = value as OpticalDevice;
            if (device == null) return null;

            StringBuilder retVal = new StringBuilder();

            char driveLetter = device.DriveLetter;
            // The range '@' to 'z' also admits the punctuation between 'Z' and 'a'. Characters
            // outside both ranges add no drive prefix, and a lowercase 'e' becomes "E: ".
            if ((driveLetter >= '0' && driveLetter <= '9') || (driveLetter >= '@' && driveLetter <= 'z'))
            {
                retVal.Append(char.ToUpper(driveLetter).ToString() + @": ");
            }
            if (!String.IsNullOrEmpty(device.VendorName))
            {
                // The vendor is left out only when it is "ellemex" and the product is "image
                // recorder", both compared in lowercase. That device shows just its product name.
                if (device.VendorName.ToLower() != "ellemex" || device.ProductName.ToLower() != "image recorder")
                {
                    retVal.Append(device.VendorName + @" ");
                }
            }
            retVal.Append(device.ProductName);

            return retVal.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
