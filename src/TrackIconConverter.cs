/*
 * Returns a pack URI for a track's layout icon. Audio tracks get the audio icon, lead-out tracks
 * get null, and every other type gets the data icon.
 */
using System;
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class TrackIconConverter : TrackConverter
    {
        protected override string ConvertInternal(Track track)
        {
            if(track.Type == TrackType.LEAD_OUT) {
                return null;
            }

            string retVal = "pack://application:,,,/Burn.UI;Component/LayoutInfoIcons/";

            if(track.Type == TrackType.AUDIO) {
                retVal += "TrackAudio.png";
            }
            else {
                retVal += "TrackData.png";
            }

            return retVal;
        }
    }
}
