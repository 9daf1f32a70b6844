/*
 * Formats a track's overall length as "MM:SS.FF (size)" when a time code exists, and as the size
 * text alone otherwise. The size text is the caller's format string, given the whole megabyte
 * count as SIZE_IN_MB.
 */
using Ellemex.Framework.Burn.ViewModel;
using Ellemex.Framework.UXLibrary.Extensions;

namespace Ellemex.Framework.Burn.UI
{
    class TrackLengthConverter : TrackMultiConverter
    {
        protected override string ConvertInternal(Track track, string format)
        {
            string sizeString = format.NamedFormat("SIZE_IN_MB", ArithmeticsHelper.GetAsMegabytes(track.OverallLength.Bytes).ToString("N0"));
            // A negative seconds value marks a length without a time code. For example, 3, 7 and
            // 41 give "03:07.41 (" followed by the size text and ")".
            if (track.OverallLength.MinutesSecondsFrames.seconds > -1)
            {
                return track.OverallLength.MinutesSecondsFrames.minutes.ToString("D2") + ":" +
                       track.OverallLength.MinutesSecondsFrames.seconds.ToString("D2") + "." +
                       track.OverallLength.MinutesSecondsFrames.frames.ToString("D2") + " (" +
                       sizeString + ")";
            }
            else
            {
                return sizeString;
            }
        }
    }
}
