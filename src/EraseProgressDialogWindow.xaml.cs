/*
 * A tool window that runs a disc erase on a BurnContext and shows elapsed and estimated remaining
 * time while it runs. startErasing starts a one-second timer and the erase. The context's
 * ActionFinished event, or a failed start, leads to ProcessFinishedHandler, the only path that
 * lets the window close. Each tick reads EraseProgress as a fraction, treats a drop in it as the
 * start of a new phase, and extrapolates that phase's total time from its elapsed time and
 * progress. The outcome stays in the context's LastError for whoever handles Closed.
 */
using Ellemex.Framework.Burn.ViewModel;
using Ellemex.Framework.UXLibrary.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Interaction logic for EraseProgressDialogWindow.xaml
    /// </summary>

    public partial class EraseProgressDialogWindow : ToolWindow
    {
        BurnContext burnContextInt;

        /// <summary>
        /// Progress fraction, 0.5 percent, below which no remaining time is shown and at which the
        /// first estimate is taken.
        /// </summary>
        const double progressThreshold = 0.005;
        TimeSpan totalTime = new TimeSpan( 0 );
        /// <summary>
        /// Progress at which totalTime is next recomputed; raised one step after each estimate and
        /// reset on a phase change.
        /// </summary>
        double nextTotalTimeCalculation = progressThreshold;
        DispatcherTimer dispatcherTimer;
        DateTime startTime;
        /// <summary>
        /// Time of the previous tick; becomes the phase start when a phase change is detected.
        /// </summary>
        DateTime startTimeOld;
        DateTime startTimeCurrentPhase;
        double lastProgress;
        /// <summary>
        /// Set by the first estimate and never cleared, even after a phase change.
        /// </summary>
        bool alreadyExcessedProgressThreshold;
        /// <summary>
        /// Set only by ProcessFinishedHandler; until then OnClosing cancels every close attempt,
        /// including the user's.
        /// </summary>
        bool allowedToClose;

        public EraseProgressDialogWindow( BurnContext burnContext )
        {
            burnContextInt = burnContext;
            // Reset so the first tick and the bindings start from zero rather than from a value
            // left in the shared context.
            burnContextInt.EraseProgress = 0;

            EraseProgressContext context = new EraseProgressContext();
            context.burnContext = burnContextInt;
            this.DataContext = context;

            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler( dispatcherTimer_Tick );
            dispatcherTimer.Interval = new TimeSpan( 0, 0, 1 );

            InitializeComponent();
        }

        void startTimer()
        {
            startTime = DateTime.Now;
            startTimeOld = startTime;
            startTimeCurrentPhase = startTime;
            dispatcherTimer.Start();
        }

        private void startErasing( object sender, RoutedEventArgs e )
        {
            startTimer();

            try
            {
                burnContextInt.ActionFinished += new BurnContext.ActionFinishedHandler( ProcessFinishedHandler );
                burnContextInt.Actions.Erase.Start();
            }
            catch( InvalidOperationException )
            {
                // A failed start is recorded as Failed and finishes through the normal handler;
                // the null args are not read there.
                burnContextInt.LastError.FinalResult = Olymp.Sdk.BurnError.Failed;
                ProcessFinishedHandler( this, null );
            }
            catch( System.Runtime.InteropServices.COMException )
            {
                burnContextInt.LastError.FinalResult = Olymp.Sdk.BurnError.Failed;
                ProcessFinishedHandler( this, null );
            }
        }

        private void abortErase_Click( object sender, RoutedEventArgs e )
        {
            if( burnContextInt.Actions.Erase.CanAbort )
            {
                // Stops the timer at once; the window still closes only through
                // ProcessFinishedHandler.
                dispatcherTimer.Stop();
                burnContextInt.Actions.Erase.Abort();
            }
        }

        void ProcessFinishedHandler( object sender, BurnContext.ActionFinishedArgs args )
        {
            dispatcherTimer.Stop();
            // Unsubscribed so the shared context stops calling into this window once it closes.
            burnContextInt.ActionFinished -= ProcessFinishedHandler;

            allowedToClose = true;
            this.Close();
        }

        void dispatcherTimer_Tick( object sender, EventArgs e )
        {
            // elapsed time

            TimeSpan elapsedTime = DateTime.Now - startTime;
            ElapsedTime.Text = FormatHelper.GetTimeSpanAsFormatedString( elapsedTime );

            // remaining time

            double progress = burnContextInt.EraseProgress;
            if( progress > 1.0 ) // because it may be more than 100%
            {
                progress = 1.0;
            }

            if( lastProgress > progress ) // recalculate the total time if the phase has changed 
            {
                // The new phase is taken to have begun at the previous tick, up to one interval
                // before this one.
                startTimeCurrentPhase = startTimeOld;
                nextTotalTimeCalculation = progressThreshold;
            }

            if( progress > nextTotalTimeCalculation )
            {
                // Total = phase elapsed / progress; for example 30 s at progress 0.2 gives 150 s,
                // so 120 s remain.
                totalTime = TimeSpan.FromSeconds( ( DateTime.Now - startTimeCurrentPhase ).TotalSeconds / ( progress ) );

                // Steps: the first estimate moves the mark from 0.005 to 0.01, then it rises by
                // 0.01 until it passes 0.1, then by 0.02. It moves one step per tick, so after a
                // jump in progress an estimate is taken on each tick until the mark catches up.
                if( nextTotalTimeCalculation > 0.1 )
                {
                    nextTotalTimeCalculation += 0.02;
                }
                else if( nextTotalTimeCalculation > progressThreshold )
                {
                    nextTotalTimeCalculation += 0.01;
                }
                else
                {
                    nextTotalTimeCalculation += progressThreshold;
                    alreadyExcessedProgressThreshold = true;
                }
            }

            if( ( progress > progressThreshold ) || alreadyExcessedProgressThreshold ) //not in the first five permille because it is very inaccurate...
            {
                TimeSpan remainingTime = new TimeSpan( 0 );
                // Clamped at zero once the phase has run longer than the estimate.
                if( totalTime > DateTime.Now - startTimeCurrentPhase )
                {
                    remainingTime = totalTime - ( DateTime.Now - startTimeCurrentPhase );
                }
                RemainingTime.Text = FormatHelper.GetTimeSpanAsFormatedString( remainingTime );
            }
            else
            {
                RemainingTime.Text = "--:--";
            }

            lastProgress = progress;
            // Saved for the next tick's phase-change check.
            startTimeOld = DateTime.Now;
        }

        protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
        {
            if( !allowedToClose )
            {
                e.Cancel = true;
            }
        }
    }

    /// <summary>
    /// used as data context for <see cref="EraseProgressDialogWindow" />.
    /// </summary>

    class EraseProgressContext
    {
        public BurnContext burnContext { get; set; }
    }
}
