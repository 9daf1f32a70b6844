using System;

namespace Ellemex.Framework.Burn.ViewModel
{
    public static class FormatHelper
    {
        /// <summary>File name base of a layout icon, e.g. "CD_WRITE_ONCE".</summary>
        public static string DiscTypeToIconNameBase( LogicalFormatType formatType, MediaType mediaType )
        {
            return mediaType + "_" + formatType;
        }

        /// <summary>The media type as the end of a resource key, e.g. "_DVD".</summary>
        public static string MediaTypeToUnlocalizedString( MediaType mediaType )
        {
            return "_" + mediaType;
        }

        /// <summary>"mm:ss", or "h:mm:ss" from one hour on.</summary>
        public static string GetTimeSpanAsFormatedString( TimeSpan timeSpan )
        {
            string minutesAndSeconds = timeSpan.ToString( @"mm\:ss" );
            return timeSpan.TotalHours >= 1 ? (int)timeSpan.TotalHours + ":" + minutesAndSeconds : minutesAndSeconds;
        }
    }

    public static class ArithmeticsHelper
    {
        public static double GetAsMegabytes( long bytes )
        {
            return bytes / ( 1024.0 * 1024.0 );
        }
    }
}
