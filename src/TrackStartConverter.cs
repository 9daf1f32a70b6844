/*
 * Shows where a track starts. If the start sector has a time code the result is "MM:SS.FF".
 * Otherwise, when seconds are below zero, it is the format string given the megabyte offset as
 * SIZE_IN_MB.
 */
using Ellemex.Framework.Burn.ViewModel;
using Ellemex.Framework.UXLibrary.Extensions;

namespace Ellemex.Framework.Burn.UI
{
    class TrackStartConverter : TrackMultiConverter
    {
        protected override string ConvertInternal(Track track, string format)
        {
            if (track.StartSector.MinutesSecondsFrames.seconds > -1)
            {
                return track.StartSector.MinutesSecondsFrames.minutes.ToString("D2") + ":" +
                       track.StartSector.MinutesSecondsFrames.seconds.ToString("D2") + "." +
                       track.StartSector.MinutesSecondsFrames.frames.ToString("D2");
            }
            else
            {
                return format.NamedFormat("SIZE_IN_MB", ArithmeticsHelper.GetAsMegabytes(track.StartSector.Bytes).ToString("N0"));
            }
        }
    }
}
