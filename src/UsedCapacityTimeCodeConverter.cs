/*
 * Formats the summed used capacity as a time code in parentheses, such as "(12:05.30)".
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class UsedCapacityTimeCodeConverter : OpticalMediaConverter
    {
        protected override string ConvertInternal(OpticalMedia disc)
        {
            // The check reads the seconds of Capacity.usedCapacity, while the text is built from
            // LogicalCapacity.usedCapacityAsSum. Mixed-mode discs, or a negative seconds value in
            // that check, return null.
            if (disc.CurrentDiscType == DiscType.MIXED_MODE || disc.Capacity.usedCapacity.MinutesSecondsFrames.seconds < 0)
            {
                return null;
            }
            else
            {
                return "(" + disc.LogicalCapacity.usedCapacityAsSum.MinutesSecondsFrames.minutes.ToString("D2") + ":" +
                             disc.LogicalCapacity.usedCapacityAsSum.MinutesSecondsFrames.seconds.ToString("D2")   +  "." +
                             disc.LogicalCapacity.usedCapacityAsSum.MinutesSecondsFrames.frames.ToString("D2")  + ")";
            }
        }
    }
}
