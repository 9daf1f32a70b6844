using System;
using System.Linq;
using Ellemex.Framework.Burn.ViewModel;
using Olymp.Sdk;
using Xunit;

namespace Burn.Tests
{
    public class DiscReadingTests
    {
        /// <summary>
        /// A new engine for each call; Single throws unless exactly one device has the letter.
        /// </summary>
        static OpticalDevice Device( char letter )
        {
            return new BurnEngine( SimulatedDrives.Create() ).Devices.Single( d => d.DriveLetter == letter );
        }

        [Fact]
        public void MixedModeCdHasTimeCodesSessionsAndNumberedTracks()
        {
            OpticalMedia disc = Device( 'E' ).Media;

            Assert.Equal( DiscType.MIXED_MODE, disc.CurrentDiscType );
            Assert.Equal( 2, disc.DiscLayout.numSessions );
            Assert.Equal( 3, disc.DiscLayout.numTracks );
            Assert.Equal( new[] { 1, 2 }, disc.Sessions.Select( s => s.SessionIndex ) );
            Assert.Equal( new[] { 1, 2, 3 }, disc.Sessions.SelectMany( s => s.Tracks ).Select( t => t.TrackIndex ) );
            Assert.Equal( new[] { FSType.NONE, FSType.ISO9660 }, disc.Sessions.Select( s => s.FileSystemInfo.FSType ).ToArray() );

            Track audio = disc.Sessions[ 0 ].Tracks[ 0 ];
            Assert.Equal( TrackType.AUDIO, audio.Type );
            // 30000 audio sectors of 2352 bytes; at 75 frames a second, 30000 / 75 = 400 s gives
            // 6:40:00.
            Assert.Equal( 30000L * 2352, audio.OverallLength.Bytes );
            Assert.Equal( ( 6, 40, 0 ), Msf( audio.OverallLength ) );
            Track data = disc.Sessions[ 1 ].Tracks[ 0 ];
            Assert.Equal( TrackType.DATA, data.Type );
            // 12:40:00 is (12 * 60 + 40) * 75 = 57000 sectors, the count the first session adds to
            // the sums below.
            Assert.Equal( ( 12, 40, 0 ), Msf( data.StartSector ) );
            Assert.Equal( 90000L * 2048, disc.Sessions[ 1 ].SizeInByte );

            // 80:00:00 is 4800 * 75 = 360000 sectors; 147000 of them are used (57000 + 90000).
            Assert.Equal( ( 80, 0, 0 ), Msf( disc.Capacity.totalCapacity ) );
            Assert.Equal( 147000L * 2048, disc.Capacity.usedCapacity.Bytes );
            // 47:20:00 is 2840 * 75 = 213000 sectors, exactly 360000 - 147000.
            Assert.Equal( ( 47, 20, 0 ), Msf( disc.Capacity.freeCapacity ) );
            // The size the OS sees covers only the data session, while the sum counts the 57000
            // sectors before it at 2352 bytes and the data at 2048.
            Assert.Equal( 90000L * 2048, disc.LogicalCapacity.usedCapacityFromOS.Bytes );
            Assert.Equal( 57000L * 2352 + 90000L * 2048, disc.LogicalCapacity.usedCapacityAsSum.Bytes );
        }

        [Fact]
        public void DvdSizesHaveNoTimeCode()
        {
            OpticalMedia disc = Device( 'F' ).Media;

            Assert.Equal( 1200000L * 2048, disc.Capacity.usedCapacity.Bytes );
            // The DVD holds 2295104 sectors in all, so free space is what the 1200000 used sectors
            // leave.
            Assert.Equal( ( 2295104L - 1200000 ) * 2048, disc.Capacity.freeCapacity.Bytes );
            // A DVD size carries no time code, which shows as negative seconds.
            Assert.True( disc.Capacity.usedCapacity.MinutesSecondsFrames.seconds < 0 );
            Assert.True( disc.Sessions[ 0 ].Tracks[ 0 ].StartSector.MinutesSecondsFrames.seconds < 0 );
        }

        [Theory]
        [InlineData( 'D', DiscType.AUDIO, LogicalFormatType.ROM, MediaType.CD )]
        [InlineData( 'F', DiscType.REWRITABLE, LogicalFormatType.REWRITABLE, MediaType.DVD )]
        [InlineData( 'G', DiscType.BLANK, LogicalFormatType.WRITE_ONCE, MediaType.BD )]
        [InlineData( 'H', DiscType.DATA, LogicalFormatType.ROM, MediaType.DOUBLE_LAYER )]
        public void DiscTypeFormatAndMediumComeFromTheDisc( char letter, DiscType type, LogicalFormatType format, MediaType media )
        {
            OpticalMedia disc = Device( letter ).Media;

            Assert.Equal( type, disc.CurrentDiscType );
            Assert.Equal( format, disc.LogicalFormatType );
            Assert.Equal( media, disc.CurrentMediaType );
        }

        [Fact]
        public void PressedDiscIsFullAndReportsNoWriteSpeed()
        {
            OpticalMedia disc = Device( 'D' ).Media;

            // A pressed disc counts as full: nothing free, used equal to total.
            Assert.Equal( 0, disc.Capacity.freeCapacity.Bytes );
            Assert.Equal( disc.Capacity.usedCapacity.Bytes, disc.Capacity.totalCapacity.Bytes );
            Assert.Null( disc.AvailableWriteSpeed );
            Assert.Null( Device( 'I' ).Media );
        }

        /// <summary>
        /// Flattens the time code into a tuple so one Assert.Equal compares all three fields.
        /// </summary>
        static (int, int, int) Msf( DiscSize size )
        {
            return ( size.MinutesSecondsFrames.minutes, size.MinutesSecondsFrames.seconds, size.MinutesSecondsFrames.frames );
        }
    }

    public class FormatHelperTests
    {
        [Fact]
        public void NamesAndTimes()
        {
            // The icon name puts the medium before the logical format, joined by an underscore.
            Assert.Equal( "DOUBLE_LAYER_WRITE_ONCE", FormatHelper.DiscTypeToIconNameBase( LogicalFormatType.WRITE_ONCE, MediaType.DOUBLE_LAYER ) );
            Assert.Equal( "_BD", FormatHelper.MediaTypeToUnlocalizedString( MediaType.BD ) );
            // Under an hour the time shows as two-digit minutes and seconds; with hours it shows
            // as h:mm:ss.
            Assert.Equal( "07:05", FormatHelper.GetTimeSpanAsFormatedString( new TimeSpan( 0, 7, 5 ) ) );
            Assert.Equal( "2:03:04", FormatHelper.GetTimeSpanAsFormatedString( new TimeSpan( 2, 3, 4 ) ) );
            // 1572864 bytes is 1.5 * 1048576.
            Assert.Equal( 1.5, ArithmeticsHelper.GetAsMegabytes( 1572864 ) );
        }
    }
}
