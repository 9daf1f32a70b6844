/*
 * Shows the number of tracks in the disc layout. Mixed-mode discs get null and so show no count.
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class TracksCountConverter : OpticalMediaConverter {
        protected override string ConvertInternal(OpticalMedia disc) {
            if(disc.CurrentDiscType != DiscType.MIXED_MODE) {
                return disc.DiscLayout.numTracks.ToString();
            }
            else {
                return null;
            }
        }
    }
}
