/*
 * Runs the erase and eject actions against the drive chosen in TargetDevice and keeps their
 * outcome. An erase starts on the calling thread, which takes a snapshot of the device and
 * FullErase and raises the engine's busy count. The drive's erase then runs on a pool thread, and
 * each progress value and the end are posted back to the caller's SynchronizationContext. Finish
 * stores the result in LastError, lowers the busy count and raises ActionFinished. An eject runs
 * synchronously and does none of that.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Olymp.Sdk;

namespace Ellemex.Framework.Burn.ViewModel
{
    /// <summary>
    /// The drive an action works on, its options and results. Actions run in the background;
    /// their progress, results and ActionFinished arrive on the SynchronizationContext of the
    /// thread that started them, where it has one.
    /// </summary>
    public class BurnContext : NotifyingObject
    {
        public delegate void ActionFinishedHandler( object sender, ActionFinishedArgs args );

        public class ActionFinishedArgs : EventArgs
        {
        }

        public event ActionFinishedHandler ActionFinished;

        OpticalDevice targetDevice;
        double eraseProgress;

        public BurnContext( BurnEngine engine )
        {
            Engine = engine;
            // Both actions keep this context and read TargetDevice and FullErase from it only when
            // they start.
            Actions = new BurnActions( new EraseAction( this ), new EjectAction( this ) );
        }

        public BurnEngine Engine { get; }

        public OpticalDevice TargetDevice
        {
            get { return targetDevice; }
            set { targetDevice = value; Notify( nameof( TargetDevice ) ); }
        }

        public bool FullErase { get; set; }

        /// <summary>0..1 while an erase runs.</summary>
        public double EraseProgress
        {
            get { return eraseProgress; }
            set { eraseProgress = value; Notify( nameof( EraseProgress ) ); }
        }

        public BurnActions Actions { get; }

        /// <summary>
        /// LastError is one object for the context's whole life, and each Finish overwrites
        /// FinalResult, so it holds only the latest outcome.
        /// </summary>
        public BurnResult LastError { get; } = new BurnResult();

        /// <summary>
        /// The result is stored before ActionEnded and the event, so ActionFinished handlers
        /// already see the new LastError and the lowered IsBusy.
        /// </summary>
        internal void Finish( BurnError result )
        {
            LastError.FinalResult = result;
            Engine.ActionEnded();
            ActionFinished?.Invoke( this, new ActionFinishedArgs() );
        }
    }

    public class BurnActions
    {
        internal BurnActions( IAction erase, IAction eject )
        {
            Erase = erase;
            Eject = eject;
        }

        public IAction Erase { get; }
        public IAction Eject { get; }
    }

    public class BurnResult
    {
        public BurnError FinalResult { get; set; }
    }

    /// <summary>Erases the disc in the target device, quick or full as the context says.</summary>
    class EraseAction : IAction
    {
        readonly BurnContext context;
        /// <summary>
        /// These are volatile because one thread writes them and another reads them: Abort sets
        /// abortRequested on the caller's thread, and the pool thread polls it.
        /// </summary>
        volatile bool running;
        volatile bool abortRequested;

        public EraseAction( BurnContext context )
        {
            this.context = context;
        }

        public bool CanStart { get { return !running && context.TargetDevice != null; } }

        public bool CanAbort { get { return running; } }

        public void Start()
        {
            if( !CanStart )
            {
                throw new InvalidOperationException( "No target device, or an erase is running." );
            }
            // The snapshot is taken here, because Current is normally null on a pool thread and
            // later changes to the context must not alter a running erase.
            OpticalDevice device = context.TargetDevice;
            bool fullErase = context.FullErase;
            SynchronizationContext caller = SynchronizationContext.Current;
            // running is set before the task is queued, so a second Start in between fails
            // CanStart.
            running = true;
            // Clearing the flag keeps an Abort left over from an earlier run from stopping this
            // one.
            abortRequested = false;
            context.Engine.ActionStarted();

            Task.Run( () =>
            {
                BurnError result = device.Drive.Erase( fullErase, progress => Post( caller, () => context.EraseProgress = progress ), () => abortRequested );
                // running is cleared and the disc re-read before Finish, so ActionFinished
                // handlers see CanStart true again and Media showing the erased disc.
                Post( caller, () =>
                {
                    running = false;
                    device.Refresh();
                    context.Finish( result );
                } );
            } );
        }

        public void Abort()
        {
            // The drive checks the flag before each step and returns Aborted. That result reaches
            // Finish like any other result.
            abortRequested = true;
        }

        /// <summary>
        /// With no captured context, the action runs directly on the pool thread.
        /// </summary>
        static void Post( SynchronizationContext caller, Action action )
        {
            if( caller != null )
            {
                caller.Post( state => action(), null );
            }
            else
            {
                action();
            }
        }
    }

    /// <summary>Takes the disc out of the target device.</summary>
    class EjectAction : IAction
    {
        readonly BurnContext context;

        public EjectAction( BurnContext context )
        {
            this.context = context;
        }

        /// <summary>
        /// A null device or an empty drive both give false.
        /// </summary>
        public bool CanStart { get { return context.TargetDevice?.Media != null; } }

        public bool CanAbort { get { return false; } }

        public void Start()
        {
            // An eject neither touches the engine's busy count nor raises ActionFinished.
            OpticalDevice device = context.TargetDevice ?? throw new InvalidOperationException( "No target device." );
            device.Drive.Eject();
            device.Refresh();
        }

        public void Abort()
        {
            throw new InvalidOperationException( "An eject cannot be aborted." );
        }
    }
}
