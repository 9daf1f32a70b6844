/*
 * Runs the erase and eject actions of BurnContext against the simulated drives and checks results,
 * progress, busy state and the disc afterwards. Erase runs in the background, so EraseAndWait
 * blocks on the ActionFinished event and calls an optional callback while the erase is still
 * going. Each test instance shares one engine among its contexts, which lets two contexts on the
 * same drive meet.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ellemex.Framework.Burn.ViewModel;
using Olymp.Sdk;
using Xunit;

namespace Burn.Tests
{
    public class EraseTests
    {
        readonly BurnEngine engine = new BurnEngine( SimulatedDrives.Create() );

        /// <summary>
        /// Every context sits on the shared engine, so a second context on the same drive sees the
        /// first one's work.
        /// </summary>
        BurnContext Context( char letter )
        {
            return new BurnContext( engine ) { TargetDevice = engine.Devices.Single( d => d.DriveLetter == letter ) };
        }

        /// <summary>Starts the erase and waits for ActionFinished; returns how often it came.</summary>
        static int EraseAndWait( BurnContext context, System.Action whileRunning = null )
        {
            // Counts ActionFinished events; done lets the test thread wait for the first of them.
            int finished = 0;
            using( ManualResetEventSlim done = new ManualResetEventSlim() )
            {
                context.ActionFinished += ( sender, args ) => { finished++; done.Set(); };
                context.Actions.Erase.Start();
                // Runs on the test thread right after Start, while the erase is still in progress,
                // so it can look at busy state or abort.
                whileRunning?.Invoke();
                // Fails the test if the erase has not finished within 20 seconds.
                Assert.True( done.Wait( 20000 ) );
            }
            // The short pause lets a second, unwanted ActionFinished arrive before the count is
            // returned.
            Thread.Sleep( 100 );
            return finished;
        }

        [Fact]
        public void QuickEraseBlanksTheDisc()
        {
            BurnContext context = Context( 'F' );
            List<double> progress = new List<double>();
            // Records every EraseProgress change; the last one must be 1.0.
            context.PropertyChanged += ( sender, e ) => { if( e.PropertyName == nameof( BurnContext.EraseProgress ) ) progress.Add( context.EraseProgress ); };
            bool busyWhileRunning = false;

            // Busy state is read inside the callback, while the erase is still running.
            int finished = EraseAndWait( context, () => busyWhileRunning = engine.IsBusy );

            Assert.Equal( 1, finished );
            Assert.True( busyWhileRunning );
            Assert.False( engine.IsBusy );
            Assert.Equal( BurnError.Success, context.LastError.FinalResult );
            Assert.Equal( 1.0, progress.Last() );
            Assert.Equal( DiscType.BLANK, context.TargetDevice.Media.CurrentDiscType );
            Assert.Equal( 0, context.TargetDevice.Media.Capacity.usedCapacity.Bytes );
            // After finishing, the action can be started again.
            Assert.True( context.Actions.Erase.CanStart );
        }

        [Fact]
        public void AbortedEraseLeavesTheDisc()
        {
            BurnContext context = Context( 'F' );
            // The abort below depends on the erase still running when the callback calls it.
            context.FullErase = true;

            EraseAndWait( context, () =>
            {
                Assert.True( context.Actions.Erase.CanAbort );
                context.Actions.Erase.Abort();
            } );

            Assert.Equal( BurnError.Aborted, context.LastError.FinalResult );
            Assert.Equal( DiscType.REWRITABLE, context.TargetDevice.Media.CurrentDiscType );
            // Once finished, the aborted action can no longer be aborted.
            Assert.False( context.Actions.Erase.CanAbort );
        }

        [Theory]
        [InlineData( 'I', BurnError.MediaAbsent )]
        [InlineData( 'E', BurnError.NoRewritableMedia )]
        public void EraseFailsWithoutAnErasableDisc( char letter, BurnError expected )
        {
            BurnContext context = Context( letter );

            EraseAndWait( context );

            Assert.Equal( expected, context.LastError.FinalResult );
            Assert.False( engine.IsBusy );
        }

        [Fact]
        public void EraseOfADriveAlreadyErasingFails()
        {
            BurnContext first = Context( 'F' );
            first.FullErase = true;
            BurnContext second = Context( 'F' );

            // The second erase starts and completes inside the first one's callback, 200 ms into
            // the full erase, so it meets a drive already erasing; only then is the first aborted.
            EraseAndWait( first, () =>
            {
                Thread.Sleep( 200 );
                EraseAndWait( second );
                first.Actions.Erase.Abort();
            } );

            Assert.Equal( BurnError.DriveInUse, second.LastError.FinalResult );
            Assert.Equal( BurnError.Aborted, first.LastError.FinalResult );
        }

        [Fact]
        public void EjectTakesTheDiscOut()
        {
            BurnContext context = Context( 'E' );
            string changed = null;
            context.TargetDevice.PropertyChanged += ( sender, e ) => changed = e.PropertyName;

            Assert.True( context.Actions.Eject.CanStart );
            // Eject completes within Start: Media is null and the device has reported the Media
            // change by the next line.
            context.Actions.Eject.Start();

            Assert.Null( context.TargetDevice.Media );
            Assert.Equal( nameof( OpticalDevice.Media ), changed );
            // With no disc left, eject cannot start again.
            Assert.False( context.Actions.Eject.CanStart );
        }
    }
}
