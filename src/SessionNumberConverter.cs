/*
 * Shows the session index with at least two digits: 3 becomes "03" and 12 stays "12".
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class SessionNumberConverter : SessionConverter
    {
        protected override string ConvertInternal(AbstractSession session)
        {
            return session.SessionIndex.ToString("D2");
        }
    }
}
