/*
 * Turns the disc a drive reports into the fixed figures the disc views show. The OpticalMedia
 * constructor maps the medium kind and format to view enums and builds one session per disc
 * session, numbering tracks across the whole disc. It derives capacity, logical capacity, layout
 * and disc type from the same tracks, then copies the drive's reported features. Each size is a
 * DiscSize with bytes and, on CDs, a minutes:seconds:frames value. Nothing is re-read later:
 * OpticalDevice.Refresh builds a new instance.
 */
using System.Collections.Generic;
using System.Linq;
using Olymp.Sdk;

namespace Ellemex.Framework.Burn.ViewModel
{
    /// <summary>A position or size on a disc: minutes, seconds and frames are negative where the medium has no time code.</summary>
    public class MinutesSecondsFrames
    {
        /// <summary>
        /// On CDs one sector is one frame, at 75 frames a second.
        /// </summary>
        const int framesPerSecond = 75;

        public MinutesSecondsFrames( long sectors, bool hasTimeCode )
        {
            // Example: 90001 sectors give 90001 / 4500 = 20 minutes, 90001 / 75 = 1200 % 60 = 0
            // seconds, and 90001 % 75 = 1 frame, so 20:00:01.
            minutes = hasTimeCode ? (int)( sectors / ( framesPerSecond * 60 ) ) : -1;
            seconds = hasTimeCode ? (int)( sectors / framesPerSecond % 60 ) : -1;
            frames = hasTimeCode ? (int)( sectors % framesPerSecond ) : -1;
        }

        public int minutes { get; }
        public int seconds { get; }
        public int frames { get; }
    }

    public class DiscSize
    {
        /// <summary>
        /// Bytes are passed in separately because they depend on the sector size of the track,
        /// while the time code depends only on the sector count.
        /// </summary>
        public DiscSize( long sectors, long bytes, bool hasTimeCode )
        {
            Bytes = bytes;
            MinutesSecondsFrames = new MinutesSecondsFrames( sectors, hasTimeCode );
        }

        public long Bytes { get; }
        public MinutesSecondsFrames MinutesSecondsFrames { get; }
    }

    public class CapacityInfo
    {
        public DiscSize totalCapacity { get; internal set; }
        public DiscSize usedCapacity { get; internal set; }
        public DiscSize freeCapacity { get; internal set; }
    }

    public class LogicalCapacityInfo
    {
        /// <summary>What the file systems on the disc hold.</summary>
        public DiscSize usedCapacityFromOS { get; internal set; }
        /// <summary>The sum of all tracks.</summary>
        public DiscSize usedCapacityAsSum { get; internal set; }
    }

    public class DiscLayoutInfo
    {
        public int numSessions { get; internal set; }
        public int numTracks { get; internal set; }
    }

    public class SessionFileSystemInfo
    {
        public FSType FSType { get; internal set; }
    }

    public class Track
    {
        public int TrackIndex { get; internal set; }
        public TrackType Type { get; internal set; }
        public DiscSize StartSector { get; internal set; }
        public DiscSize OverallLength { get; internal set; }
    }

    public class AbstractSession
    {
        public int SessionIndex { get; internal set; }
        public long SizeInByte { get; internal set; }
        public SessionFileSystemInfo FileSystemInfo { get; internal set; }
        public List<Track> Tracks { get; } = new List<Track>();
    }

    /// <summary>
    /// The disc in a drive as the views read it, decided from what the drive reports. Sizes count
    /// 2048 bytes a data sector and 2352 an audio sector; only CDs have time codes.
    /// </summary>
    public class OpticalMedia
    {
        const int dataSectorBytes = 2048;
        const int audioSectorBytes = 2352;

        public OpticalMedia( Drive drive, Disc disc )
        {
            // Only CDs get a time code; other kinds show -1 in each part.
            bool hasTimeCode = disc.Kind == MediumKind.CD;
            DiscSize DataSize( long sectors ) => new DiscSize( sectors, sectors * dataSectorBytes, hasTimeCode );
            // Any kind other than CD, DVD or DVD_DL maps to BD, and any format other than Pressed
            // or Recordable maps to REWRITABLE.
            CurrentMediaType = disc.Kind == MediumKind.CD ? MediaType.CD
                             : disc.Kind == MediumKind.DVD ? MediaType.DVD
                             : disc.Kind == MediumKind.DVD_DL ? MediaType.DOUBLE_LAYER : MediaType.BD;
            LogicalFormatType = disc.Format == MediumFormat.Pressed ? LogicalFormatType.ROM
                              : disc.Format == MediumFormat.Recordable ? LogicalFormatType.WRITE_ONCE : LogicalFormatType.REWRITABLE;

            // The numbering runs across sessions: two audio tracks in session 1 are tracks 1 and
            // 2, and the data track of session 2 is track 3.
            int trackIndex = 0;
            foreach( DiscSession discSession in disc.Sessions )
            {
                // SessionIndex is 1-based, taken from the count before the add. The FSType cast
                // depends on the two enums keeping the same order.
                AbstractSession session = new AbstractSession
                {
                    SessionIndex = Sessions.Count + 1,
                    FileSystemInfo = new SessionFileSystemInfo { FSType = (FSType)discSession.FileSystem },
                };
                foreach( DiscTrack discTrack in discSession.Tracks )
                {
                    // A start sector is a position, so it is always measured in 2048-byte sectors.
                    // Only the length uses 2352 bytes for audio, so a 22500-sector audio track
                    // gives 52,920,000 bytes.
                    session.Tracks.Add( new Track
                    {
                        TrackIndex = ++trackIndex,
                        Type = discTrack.IsAudio ? TrackType.AUDIO : TrackType.DATA,
                        StartSector = DataSize( discTrack.StartSector ),
                        OverallLength = new DiscSize( discTrack.LengthSectors, discTrack.LengthSectors * ( discTrack.IsAudio ? audioSectorBytes : dataSectorBytes ), hasTimeCode ),
                    } );
                }
                // A session's size adds up its tracks' byte lengths, with audio and data sector
                // sizes mixed.
                session.SizeInByte = session.Tracks.Sum( t => t.OverallLength.Bytes );
                Sessions.Add( session );
            }

            List<DiscTrack> tracks = disc.Sessions.SelectMany( s => s.Tracks ).ToList();
            List<DiscTrack> dataTracks = tracks.Where( t => !t.IsAudio ).ToList();
            // Example: tracks of 30000, 27000 and 90000 sectors on a recordable CD give 147000
            // used out of 360000, leaving 213000 free.
            long usedSectors = disc.UsedSectors;
            // A pressed disc holds what is on it and no more.
            long totalSectors = disc.Format == MediumFormat.Pressed ? usedSectors : disc.CapacitySectors;
            // Free space is total minus used, so a pressed disc shows zero free. All three figures
            // count 2048-byte sectors.
            Capacity = new CapacityInfo
            {
                totalCapacity = DataSize( totalSectors ),
                usedCapacity = DataSize( usedSectors ),
                freeCapacity = DataSize( totalSectors - usedSectors ),
            };
            // usedCapacityFromOS counts only data tracks. usedCapacityAsSum counts every sector
            // but takes its bytes from the session sums. Example: a disc of 56250 audio sectors
            // gives 0 and 132,300,000 bytes.
            LogicalCapacity = new LogicalCapacityInfo
            {
                usedCapacityFromOS = DataSize( dataTracks.Sum( t => t.LengthSectors ) ),
                usedCapacityAsSum = new DiscSize( tracks.Sum( t => t.LengthSectors ), Sessions.Sum( s => s.SizeInByte ), hasTimeCode ),
            };
            DiscLayout = new DiscLayoutInfo { numSessions = Sessions.Count, numTracks = tracks.Count };

            bool hasAudio = tracks.Any( t => t.IsAudio );
            // The order of the checks decides the type. A disc without tracks is BLANK even when
            // rewritable. A rewritable disc with tracks is REWRITABLE whatever it holds. Only then
            // do mixed, audio and data apply.
            CurrentDiscType = tracks.Count == 0 ? DiscType.BLANK
                            : disc.Format == MediumFormat.Rewritable ? DiscType.REWRITABLE
                            : hasAudio && dataTracks.Count > 0 ? DiscType.MIXED_MODE
                            : hasAudio ? DiscType.AUDIO : DiscType.DATA;

            // These values are copied once, so later changes on the drive show only in a new
            // OpticalMedia.
            AvailableReadSpeed = drive.ReadSpeed;
            AvailableWriteSpeed = drive.WriteSpeed;
            SparesWritingAvailable = drive.SparesWriting;
            Media1InstalledAndAvailable = drive.Media1;
            Media2InstalledAndAvailable = drive.Media2;
            Media3InstalledAndAvailable = drive.Media3;
            LogicalDeviceLink4Supported = drive.Link4;
            LogicalDeviceLink5Supported = drive.Link5;
            LogicalDeviceLink4BufferSize = drive.Link4BufferSize;
            LogicalDeviceLink5BufferSize = drive.Link5BufferSize;
        }

        public DiscType CurrentDiscType { get; }
        public LogicalFormatType LogicalFormatType { get; }
        public MediaType CurrentMediaType { get; }
        public CapacityInfo Capacity { get; }
        public LogicalCapacityInfo LogicalCapacity { get; }
        public DiscLayoutInfo DiscLayout { get; }
        /// <summary>
        /// This list is initialised before the constructor body runs, which the loop's use of
        /// Sessions.Count needs.
        /// </summary>
        public List<AbstractSession> Sessions { get; } = new List<AbstractSession>();

        // What the drive reports; null where it reports nothing.
        public int? AvailableReadSpeed { get; }
        public int? AvailableWriteSpeed { get; }
        public bool? SparesWritingAvailable { get; }
        public bool? Media1InstalledAndAvailable { get; }
        public bool? Media2InstalledAndAvailable { get; }
        public bool? Media3InstalledAndAvailable { get; }
        public bool? LogicalDeviceLink4Supported { get; }
        public bool? LogicalDeviceLink5Supported { get; }
        public int? LogicalDeviceLink4BufferSize { get; }
        public int? LogicalDeviceLink5BufferSize { get; }
    }
}
