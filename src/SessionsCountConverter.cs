/*
 * Shows the number of sessions in the disc layout. Mixed-mode discs get null and so show no count.
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class SessionsCountConverter : OpticalMediaConverter {
        protected override string ConvertInternal(OpticalMedia disc) {
            if(disc.CurrentDiscType != DiscType.MIXED_MODE) {
                return disc.DiscLayout.numSessions.ToString();
            }
            else {
                return null;
            }
        }
    }
}
