/*
 * Picks one of three label strings by the session's file system type. The binding passes the
 * session first, then the ISO 9660, UDF and bridged labels in that order.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class SessionFSConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            AbstractSession session = values[0] as AbstractSession;
            if(session != null) {

                // All three labels must be strings even though only one is returned. A missing
                // label, a value that is not a session, or any other FSType yields null.
                if(values[1] is string && values[2] is string && values[3] is string) {
                    switch(session.FileSystemInfo.FSType) {
                        case FSType.ISO9660:
                            return (string)values[1];
                        case FSType.UDF:
                            return (string)values[2];
                        case FSType.BRIDGED:
                            return (string)values[3];
                        default:
                            break;
                    }
                }
            }
            
            return null;
        }
        
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
