/*
 * Shows a session's size as a whole number of megabytes, with the current culture's group
 * separators.
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class SessionSizeConverter : SessionConverter
    {
        protected override string ConvertInternal(AbstractSession session)
        {
            return ArithmeticsHelper.GetAsMegabytes(session.SizeInByte).ToString("N0");
        }
    }
}
