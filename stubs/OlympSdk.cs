// Stand-in for the Olymp burning SDK (Olymp.Sdk), which drives the optical drives. No device is
// driven here: each drive is simulated and answers from the simulated disc it holds. An erase
// takes time, reports progress, can be aborted and leaves the disc blank; an eject removes it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Olymp.Sdk
{
    public interface IAction
    {
        bool CanStart { get; }
        void Start();
        bool CanAbort { get; }
        void Abort();
    }

    public enum BurnError
    {
        Success, Aborted, DriveInUse, NoRewritableMedia, NoWritableMedia, MediaAbsent,
        CdTextReadFailed, CdTextWriteFailed, Failed
    }

    public enum MediumKind { CD, DVD, DVD_DL, BD }

    public enum MediumFormat { Pressed, Recordable, Rewritable }

    public enum FileSystem { None, Iso9660, Udf, Bridged }

    public class DiscTrack
    {
        public bool IsAudio;
        public long StartSector;
        public long LengthSectors;
    }

    public class DiscSession
    {
        public FileSystem FileSystem;
        public List<DiscTrack> Tracks = new List<DiscTrack>();
    }

    public class Disc
    {
        public Disc( MediumKind kind, MediumFormat format )
        {
            Kind = kind;
            Format = format;
        }

        public MediumKind Kind { get; }
        public MediumFormat Format { get; }
        public List<DiscSession> Sessions { get; } = new List<DiscSession>();

        /// <summary>Capacity of the medium in 2048-byte sectors.</summary>
        public long CapacitySectors { get { return CapacityOf( Kind ); } }

        public static long CapacityOf( MediumKind kind )
        {
            switch( kind )
            {
            case MediumKind.CD: return 360000;      // 80 minutes at 75 sectors a second
            case MediumKind.DVD: return 2295104;
            case MediumKind.DVD_DL: return 4173824;
            default: return 12219392;
            }
        }

        /// <summary>The sectors up to the end of the last track.</summary>
        public long UsedSectors { get { return Sessions.SelectMany( s => s.Tracks ).Select( t => t.StartSector + t.LengthSectors ).DefaultIfEmpty( 0 ).Max(); } }

        /// <summary>Appends a session whose tracks (sizes in sectors; audio when isAudio) follow the last one.</summary>
        public Disc AddSession( FileSystem fileSystem, bool isAudio, params long[] trackSectors )
        {
            long start = UsedSectors;
            DiscSession session = new DiscSession { FileSystem = fileSystem };
            foreach( long length in trackSectors )
            {
                session.Tracks.Add( new DiscTrack { IsAudio = isAudio, StartSector = start, LengthSectors = length } );
                start += length;
            }
            Sessions.Add( session );
            return this;
        }
    }

    public class Drive
    {
        const int eraseStepMilliseconds = 50;
        readonly object gate = new object();
        bool inUse;

        public Drive( char letter, string vendor, string product, MediumKind writes, Disc disc )
        {
            Letter = letter;
            Vendor = vendor;
            Product = product;
            Writes = writes;
            Disc = disc;
        }

        public char Letter { get; }
        public string Vendor { get; }
        public string Product { get; }
        /// <summary>The largest kind of medium the drive records.</summary>
        public MediumKind Writes { get; }
        public Disc Disc { get; private set; }

        // Features as the drive reports them; null where it reports nothing.
        public int? ReadSpeed { get; set; }
        public int? MaxWriteSpeed { get; set; }
        /// <summary>A pressed disc cannot be written, so no write speed is reported for it.</summary>
        public int? WriteSpeed { get { return Disc == null || Disc.Format == MediumFormat.Pressed ? null : MaxWriteSpeed; } }
        public bool? SparesWriting { get; set; }
        public bool? Media1, Media2, Media3, Link4, Link5;
        public int? Link4BufferSize, Link5BufferSize;

        public void Eject()
        {
            lock( gate )
            {
                if( inUse )
                {
                    throw new InvalidOperationException( "The drive is in use." );
                }
                Disc = null;
            }
        }

        /// <summary>
        /// Erases the disc on the calling thread; a full erase takes five times as long as a quick
        /// one. progress gets 0..1; abortRequested is polled between steps.
        /// </summary>
        public BurnError Erase( bool full, Action<double> progress, Func<bool> abortRequested )
        {
            lock( gate )
            {
                if( inUse )
                {
                    return BurnError.DriveInUse;
                }
                if( Disc == null )
                {
                    return BurnError.MediaAbsent;
                }
                if( Disc.Format != MediumFormat.Rewritable )
                {
                    return BurnError.NoRewritableMedia;
                }
                inUse = true;
            }
            try
            {
                int steps = full ? 100 : 20;
                for( int step = 1; step <= steps; step++ )
                {
                    if( abortRequested() )
                    {
                        return BurnError.Aborted;
                    }
                    Thread.Sleep( eraseStepMilliseconds );
                    progress( (double)step / steps );
                }
                Disc.Sessions.Clear();
                return BurnError.Success;
            }
            finally
            {
                lock( gate )
                {
                    inUse = false;
                }
            }
        }
    }

    public static class SimulatedDrives
    {
        /// <summary>Drives with discs of different kinds in them, and one without a disc.</summary>
        public static List<Drive> Create()
        {
            return new List<Drive>
            {
                new Drive( 'D', "Olymp", "CD-RW 52x", MediumKind.CD,
                           new Disc( MediumKind.CD, MediumFormat.Pressed ).AddSession( FileSystem.None, true, 22500, 18000, 15750 ) )
                    { ReadSpeed = 52, MaxWriteSpeed = 52, SparesWriting = false },
                new Drive( 'E', "Olymp", "CD-RW 48x", MediumKind.CD,
                           new Disc( MediumKind.CD, MediumFormat.Recordable ).AddSession( FileSystem.None, true, 30000, 27000 )
                                                                            .AddSession( FileSystem.Iso9660, false, 90000 ) )
                    { ReadSpeed = 48, MaxWriteSpeed = 48 },
                new Drive( 'F', "Olymp", "DVD-RW 16x", MediumKind.DVD_DL,
                           new Disc( MediumKind.DVD, MediumFormat.Rewritable ).AddSession( FileSystem.Udf, false, 1200000 ) )
                    { ReadSpeed = 16, MaxWriteSpeed = 8, SparesWriting = true, Media1 = true, Media2 = false, Media3 = false },
                new Drive( 'G', "Olymp", "BD-RE 12x", MediumKind.BD, new Disc( MediumKind.BD, MediumFormat.Recordable ) )
                    { ReadSpeed = 12, MaxWriteSpeed = 12, SparesWriting = true, Media1 = true, Media2 = true, Media3 = false,
                      Link4 = true, Link5 = false, Link4BufferSize = 4096 },
                new Drive( 'H', "Olymp", "DVD-RW 24x", MediumKind.DVD_DL,
                           new Disc( MediumKind.DVD_DL, MediumFormat.Pressed ).AddSession( FileSystem.Bridged, false, 3500000 ) )
                    { ReadSpeed = 12, MaxWriteSpeed = 24 },
                new Drive( 'I', "Olymp", "DVD-RW 24x", MediumKind.DVD_DL, null ) { ReadSpeed = 24, MaxWriteSpeed = 24 },
            };
        }
    }
}
