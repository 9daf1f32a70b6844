using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Olymp.Sdk;

namespace Ellemex.Framework.Burn.ViewModel
{
    /// <summary>What an image recorder needs of a compilation to lay out its image.</summary>
    public interface IImageCompilation
    {
        long SizeInBytes { get; }
    }

    public class BurnEngine : NotifyingObject
    {
        int runningActions;

        public BurnEngine( IEnumerable<Drive> drives )
        {
            Devices = drives.Select( drive => new OpticalDevice( drive ) ).ToList();
        }

        public List<OpticalDevice> Devices { get; }

        /// <summary>True while an action of a burn context runs.</summary>
        public bool IsBusy { get { return runningActions > 0; } }

        internal void ActionStarted()
        {
            Interlocked.Increment( ref runningActions );
            Notify( nameof( IsBusy ) );
        }

        internal void ActionEnded()
        {
            Interlocked.Decrement( ref runningActions );
            Notify( nameof( IsBusy ) );
        }

        /// <summary>Re-reads the discs in the drives.</summary>
        public void RefreshDevices()
        {
            foreach( OpticalDevice device in Devices )
            {
                device.Refresh();
            }
        }

        /// <summary>
        /// A recorder whose disc has the layout of an image of the compilation: one session with
        /// one data track on the smallest medium that holds it (the largest when none does).
        /// </summary>
        public ImageRecorder GetTemporaryImageRecorder( IImageCompilation compilation )
        {
            long sectors = ( compilation.SizeInBytes + 2047 ) / 2048;
            MediumKind kind = new[] { MediumKind.CD, MediumKind.DVD, MediumKind.DVD_DL }.Where( k => Disc.CapacityOf( k ) >= sectors ).DefaultIfEmpty( MediumKind.BD ).First();
            return new ImageRecorder( new Disc( kind, MediumFormat.Recordable ).AddSession( Olymp.Sdk.FileSystem.Bridged, false, sectors ) );
        }
    }
}
