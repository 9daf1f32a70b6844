/*
 * Picks the resource key for a session's caption. More than one track selects the number-and-size
 * key, while one or zero tracks select the number-only key.
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class TrackCountToResKeyConverter : SessionConverter
    {
        protected override string ConvertInternal(AbstractSession session)
        {
            if (session.Tracks.Count > 1)
            {
                return @"Ellemex.Framework.Burn.UI.SessionWithNumberAndSize";
            }
            else
            {
                return @"Ellemex.Framework.Burn.UI.SessionWithNumber";
            }
        }
    }
}
