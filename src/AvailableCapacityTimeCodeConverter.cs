/*
 * Formats a disc's free capacity as a time code in parentheses, so minutes 4, seconds 30 and
 * frames 12 become "(04:30.12)".
 */
using Ellemex.Framework.Burn.ViewModel;

namespace Ellemex.Framework.Burn.UI
{
    class AvailableCapacityTimeCodeConverter : OpticalMediaConverter
    {
        protected override string ConvertInternal(OpticalMedia disc)
        {
            // A negative seconds value marks a capacity with no time code. Such discs, like
            // rewritable and mixed-mode ones, get null.
            if (disc.CurrentDiscType == DiscType.MIXED_MODE || disc.CurrentDiscType == DiscType.REWRITABLE || disc.Capacity.freeCapacity.MinutesSecondsFrames.seconds < 0)
            {
                return null;
            }
            else
            {
                return "(" + disc.Capacity.freeCapacity.MinutesSecondsFrames.minutes.ToString("D2") + ":" +
                             disc.Capacity.freeCapacity.MinutesSecondsFrames.seconds.ToString("D2") +  "." +
                             disc.Capacity.freeCapacity.MinutesSecondsFrames.frames.ToString("D2")  + ")";
            }
        }
    }
}
