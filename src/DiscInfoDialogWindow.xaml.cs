using System;
using System.Windows;
using System.Windows.Controls;
using Ellemex.Framework.Burn.ViewModel;
using Ellemex.Framework.UXLibrary.Controls;
using Ellemex.Library.Extensions;

namespace Ellemex.Framework.Burn.UI {
    public partial class DiscInfoDialogWindow : ToolWindow {

        /// <summary>
        /// Restored into the burn context on close, since this dialog changes the target device
        /// while open.
        /// </summary>
        OpticalDevice initiallyChosenDevice;

        public DiscInfoDialogWindow(BurnEngine burnEngine, BurnContext burnContext) {

            this.initiallyChosenDevice = burnContext.TargetDevice;
            this.DataContext = new DiscInfoContext()
            {
                burnEngine = burnEngine,
                burnContext = burnContext
            };
            
            InitializeComponent();

            // the event handler "DrivesComboBox_SelectionChanged()" will be called in
            // case of selection change (should prevent monitoring loop throw exception)
            this.DrivesComboBox.SelectionChanged += new SelectionChangedEventHandler(this.DrivesComboBox_SelectionChanged);

            // ensure that the view detects the device change at startup
            // (target device could have been null already when passed to the dialog
            //  and the control cannot be bound TwoWay for passing the selected item
            //  back to the handler, so we set it manually)
            burnContext.TargetDevice = this.initiallyChosenDevice;
            // Runs the handler once by hand so a missing selection at startup also clears the
            // target device.
            this.DrivesComboBox_SelectionChanged(null, null);

            // ensure that any drive is displayed (if drive is available)
            if (this.DrivesComboBox.SelectedIndex == -1 && this.DrivesComboBox.Items.Count > 0) {
                // Falls back to the first drive when the initial device matched none of the list
                // entries.
                this.DrivesComboBox.SelectedIndex = 0;
            }
        }

        private void DrivesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // With no selection the target device is set to null, taking the drive out of
            // monitoring.
            if (this.DrivesComboBox.SelectedIndex == -1) {
                // prevent monitoring loops throwing exception
                // by removing drive from the monitored drives
                BurnContext burnContext = ((DiscInfoContext)this.DataContext).burnContext;
                burnContext.TargetDevice = null;
            }
        }

        protected override void OnClosed(EventArgs e) {

            BurnContext burnContext = ((DiscInfoContext)this.DataContext).burnContext;
            // Puts back the device the caller had before the dialog changed it.
            burnContext.TargetDevice = this.initiallyChosenDevice;

            base.OnClosed(e);
        }
    }
}
