/*
 * Shows the track index padded to two digits, so 7 becomes "07".
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class TrackNumberConverter : TrackConverter
    {
        protected override string ConvertInternal(Track track)
        {
            return track.TrackIndex.ToString("D2");
        }
    }
}
