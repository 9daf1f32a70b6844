/*
 * A tool window for erasing a rewritable disc: the user picks a recorder and a quick or full
 * erase, then the erase runs in a separate progress window. A shared BurnContext carries the
 * chosen device, the FullErase flag and the last result between this window, its bindings and the
 * progress window. While erasing, this window is hidden. When the progress window closes, the
 * result is reported, and the window either closes on success or reappears for another attempt.
 * The target device held before the window opened is saved at construction and written back on
 * close.
 */
using Ellemex.Framework.Burn.ViewModel;
using Ellemex.Framework.UXLibrary.Controls;
using Olymp.Sdk;
using Olymp.Sdk.Dialogs;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Interaction logic for EraseDiscDialogWindow.xaml
    /// </summary>
    public partial class EraseDiscDialogWindow : ToolWindow
    {
        /// <summary>
        /// Device from the context at construction; restored after InitializeComponent and again in
        /// OnClosed, so the caller's context ends with it.
        /// </summary>
        private OpticalDevice initiallyChosenDevice;

        public EraseDiscDialogWindow( BurnEngine burnEngine, BurnContext burnContext )
        {
            if( burnContext == null )
            {
                throw new ArgumentNullException( "burnContext" );
            }

            initiallyChosenDevice = burnContext.TargetDevice;

            EraseDiscContext context = new EraseDiscContext();
            context.burnEngine = burnEngine;
            context.burnContext = burnContext;

            // Set before InitializeComponent so the bindings built there resolve against this
            // context.
            this.DataContext = context;

            // this call is needed to initialize the xaml window
            InitializeComponent();

            RecorderComboBox.SelectionChanged += RecorderComboBox_SelectionChanged;

            // due to the binding with a converter in the window, burnContext is out of sync. Need to call manually to avoid this drag
            burnContext.TargetDevice = initiallyChosenDevice;
            // Called directly with null arguments to clear TargetDevice when the combo box has no
            // selection; the handler reads neither argument.
            RecorderComboBox_SelectionChanged( null, null );

            // If nothing has been selected select the first item.
            if( RecorderComboBox.SelectedIndex == -1 && RecorderComboBox.Items.Count > 0 )
            {
                // Setting the index raises SelectionChanged, which then leaves TargetDevice alone
                // because the index is no longer -1.
                RecorderComboBox.SelectedIndex = 0;
            }

            // Select option
            ListBoxItem chosenOption = null;
            // The FullErase flag picks which named list item starts selected; if that name isn't
            // found, the first item is used.
            if( context.burnContext.FullErase == true )
            {
                chosenOption = (ListBoxItem)EraseOptionListBox.FindName( "OptionFullErase" );
            }
            else
            {
                chosenOption = (ListBoxItem)EraseOptionListBox.FindName( "OptionQuickErase" );
            }

            if( chosenOption != null )
            {
                EraseOptionListBox.SelectedItem = chosenOption;
            }
            else
            {
                EraseOptionListBox.SelectedItem = EraseOptionListBox.Items[ 0 ];
            }
        }

        /// <summary>
        /// Only clears the device when nothing is selected; a selection leaves TargetDevice
        /// unchanged here.
        /// </summary>
        void RecorderComboBox_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            var context = (EraseDiscContext)DataContext;

            // if no element is selected
            if( RecorderComboBox.SelectedIndex == -1 )
            {
                context.burnContext.TargetDevice = null;
            }
        }

        private void EraseClick( object sender, RoutedEventArgs e )
        {
            // Does nothing until a recorder is chosen.
            if( RecorderComboBox.SelectedIndex != -1 )
            {
                // Full erase only when the selected item is the one named OptionFullErase; any
                // other item or no selection means quick erase.
                ListBoxItem chosenOption = EraseOptionListBox.SelectedItem as ListBoxItem;
                ( (EraseDiscContext)DataContext ).burnContext.FullErase = ( chosenOption != null && chosenOption.Name == "OptionFullErase" );

                BurnContext burnContext = ( (EraseDiscContext)DataContext ).burnContext;

                EraseProgressDialogWindow progressWindow = new EraseProgressDialogWindow( burnContext );
                // Owned by this window's owner rather than by this window, which is hidden next.
                progressWindow.Owner = this.Owner;
                progressWindow.Closed += ProgressWindow_Closed;

                this.Hide();

                // IsThreadModal is true while a modal dialog loop runs on this thread; the
                // progress window then opens modally too, otherwise modeless.
                if( System.Windows.Interop.ComponentDispatcher.IsThreadModal )
                {
                    progressWindow.ShowDialog();
                }
                else
                {
                    progressWindow.Show();
                }
            }
        }

        void ProgressWindow_Closed( object sender, EventArgs e )
        {
            BurnContext burnContext = ( (EraseDiscContext)DataContext ).burnContext;

            // An aborted erase shows no message; the window just reappears below.
            if( burnContext.LastError.FinalResult != BurnError.Aborted )
            {
                if( burnContext.LastError.FinalResult == BurnError.Success )
                {
                    // After a successful erase the disc is ejected if possible; an
                    // InvalidOperationException from Start is ignored so the result message still
                    // shows.
                    IAction eject = burnContext.Actions.Eject;
                    if( eject.CanStart )
                    {
                        try
                        {
                            eject.Start();
                        }
                        catch( InvalidOperationException )
                        {
                        }
                    }
                }

                string messageId;
                // Maps the result to a resource key; any result not listed, such as Failed, gets
                // the common error text.
                switch( burnContext.LastError.FinalResult )
                {
                case BurnError.Success:
                    messageId = "Ellemex.Framework.Burn.UI.ResultSuccess";
                    break;

                case BurnError.DriveInUse:
                    messageId = "Ellemex.Framework.Burn.UI.ResultDriveInUse";
                    break;

                case BurnError.NoRewritableMedia:
                    messageId = "Ellemex.Framework.Burn.UI.ResultMediumNotErasable";
                    break;

                case BurnError.NoWritableMedia:
                    messageId = "Ellemex.Framework.Burn.UI.ResultMediumNotWritable";
                    break;

                case BurnError.MediaAbsent:
                    messageId = "Ellemex.Framework.Burn.UI.ResultMediumNotPresent";
                    break;

                case BurnError.CdTextReadFailed:
                    messageId = "Ellemex.Framework.Burn.UI.ResultReadingFailed";
                    break;

                case BurnError.CdTextWriteFailed:
                    messageId = "Ellemex.Framework.Burn.UI.ResultWritingFailed";
                    break;

                default:
                    messageId = "Ellemex.Framework.Burn.UI.ResultCommonError";
                    break;
                }

                // TryFindResource searches this window's resources and upward, returning null when
                // the key isn't found.
                string message = (string)TryFindResource( messageId );
                UXMessageBox.Show( Owner, message );
            }

            // Success closes this dialog; any other result, an abort included, shows it again so
            // the user can retry or cancel.
            if( burnContext.LastError.FinalResult == BurnError.Success )
            {
                this.Close();
            }
            else
            {
                if( System.Windows.Interop.ComponentDispatcher.IsThreadModal )
                {
                    this.ShowDialog();
                }
                else
                {
                    this.Show();
                }
            }
        }

        protected override void OnClosed( EventArgs e )
        {
            BurnContext burnContext = ( (EraseDiscContext)DataContext ).burnContext;
            // Puts back the device saved at construction, undoing any recorder choice made in this
            // window.
            burnContext.TargetDevice = initiallyChosenDevice;

            base.OnClosed( e );
        }
    }

    /// <summary>
    /// used as data context for <see cref="EraseDiscDialogWindow" />.
    /// </summary>

    class EraseDiscContext
    {
        /// <summary>
        /// Exposed as properties so XAML bindings can reach them.
        /// </summary>
        public BurnContext burnContext { get; set; }
        public BurnEngine burnEngine { get; set; }
    }
}
