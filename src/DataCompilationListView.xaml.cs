/*
 * Code-behind for a list of a data compilation's nodes, which passes user actions to the
 * DataCompilationViewModel held in the DataContext. Double-click and Return enter a folder, Back
 * goes up a level, Delete removes the selection, and dropped files are added to the compilation.
 * Every selection change is copied to the view model's SelectedItems, which is cleared again on
 * unload. NewFolderCommand wraps the view model's command and scrolls the list to its end before
 * running it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ellemex.Framework.Burn.ViewModel;
using Ellemex.Library;
using Ellemex.Library.Extensions;

namespace Ellemex.Framework.Burn.UI {
    /// <summary>
    /// Interaction logic for DataCompilationListView.xaml
    /// </summary>
    public partial class DataCompilationListView : UserControl {
        public DataCompilationListView() {
            InitializeComponent();
            // Clearing SelectedItems on unload means the view model no longer refers to this
            // list's selection after the view goes away.
            this.Unloaded += DataCompilationListView_Unloaded;
        }

        private DataCompilationViewModel ViewModel {
            // The cast gives null while no DataContext is set, and throws if the DataContext holds
            // another type.
            get { return (DataCompilationViewModel)this.DataContext; }
        }

        void DataCompilationListView_Unloaded(object sender, RoutedEventArgs e) {
            this.ViewModel.SelectedItems = null;
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e) {
            base.OnMouseDoubleClick(e);

            // Walks up from the element actually clicked to its row. A double-click outside any
            // row finds none, and only rows bound to folder nodes change CurrentFolder.
            ListViewItem listViewItem = ((FrameworkElement)e.OriginalSource).TryFindAncestor<ListViewItem>();
            if (listViewItem != null) {
                IVXSFolderNode folder = listViewItem.DataContext as IVXSFolderNode;
                if (folder != null) {
                    this.ViewModel.CurrentFolder = folder;
                }
            }
        }

        private void listOfItems_Drop(object sender, DragEventArgs e) {
            // FileDrop data is an array of paths. Other dragged formats give null, and the drop is
            // then left unhandled.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null) {
                this.ViewModel.AddFiles(files);
                e.Handled = true;
            }
        }

        private void listOfItems_DragOver(object sender, DragEventArgs e) {
            DataObject data = e.Data as DataObject;
            // The event is marked handled on every path, so routing stops here whichever Effects
            // value is chosen below.
            e.Handled = true;

            if (data != null) {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Copy is offered only when the data is a DataObject with at least one file path.
                // Anything else is refused with None.
                if (files.IsNullOrEmpty() == false) {
                    e.Effects = DragDropEffects.Copy;
                    return;
                }
            }
            e.Effects = DragDropEffects.None;
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            switch (e.Key) {
                case Key.Back:
                    e.Handled = true;
                    this.ViewModel.GoLevelUp();
                    break;
                case Key.Delete:
                    e.Handled = true;
                    this.ViewModel.DeleteSelection();
                    break;
                case Key.Return:
                    // Return opens a folder only when exactly one item is selected and that item
                    // is a folder node. Base key handling is skipped for Return in every case.
                    if (this.listOfItems.SelectedItems?.Count == 1)
                    {

                        IVXSFolderNode selectedItem = this.listOfItems.SelectedItem as IVXSFolderNode;
                        if (selectedItem != null) {
                            this.ViewModel.CurrentFolder = selectedItem;
                            e.Handled = true;
                        }
                    }
                    break;
                default:
                    // Keys other than Back, Delete and Return keep the control's normal handling.
                    base.OnKeyDown(e);
                    break;
            }
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e) {

            switch (e.Key) {
                case Key.Up:
                case Key.Down:
                // The event is not marked handled here, so the key still reaches the list after
                // the selection check.
                SelectFocusedItemIfNeeded(e.Key);
                break;
                default:
                base.OnPreviewKeyDown(e);
                break;
            }
        }

        /// <summary>
        /// Selects the focused row when nothing is selected and the arrow key points past the
        /// list's edge. With three items and focus on the last, Down selects that item, while Up
        /// from it changes nothing here.
        /// </summary>
        private void SelectFocusedItemIfNeeded(Key key) {

            // only continue if there is no selection
            if (this.listOfItems.SelectedItem != null) {
                return;
            }

            // and there is a focused list view item
            ListViewItem focusedItem = Keyboard.FocusedElement as ListViewItem;
            if (focusedItem == null) {
                return;
            }

            // we only handle our own items
            if (this != focusedItem.TryFindAncestor<DataCompilationListView>()) {
                return;
            }

            // if the collection is empty, there´s nothing to do
            ItemCollection items = this.listOfItems.Items;
            if (items == null) {
                return;
            }
            if (items.Count < 1) {
                return;
            }

            // determine if we are at begin or end of the collection
            bool selectFocusedItem = false;
            if (key == Key.Up) {
                // Items are compared by reference with the row's DataContext, which is the bound
                // node.
                if (items[0] == focusedItem.DataContext) {
                    selectFocusedItem = true;
                }
            }
            else if (key == Key.Down) {
                if (items[items.Count - 1] == focusedItem.DataContext) {
                    selectFocusedItem = true;
                }
            }
            if (selectFocusedItem) {
                // The selection becomes exactly the focused node.
                this.listOfItems.SetSelectedItemCollection(new object[] { focusedItem.DataContext });
            }
        }

        private void listOfItems_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            this.ViewModel.SelectedItems = this.listOfItems.SelectedItems;
            // Makes commands re-evaluate CanExecute against the new selection right away.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// A new command object is built each time this property is read. CanExecute is false while
        /// there is no view model.
        /// </summary>
        public ICommand NewFolderCommand {
            get {
                return new GenericCommand()
                {
                    CanExecuteCallback = e => this.ViewModel?.NewFolderCommand.CanExecute(null) == true,
                    ExecuteCallback = e =>
                    {
                        if (this.ViewModel == null)
                        {
                            return;
                        }

                        // HasItems guards the Count - 1 index, which would be -1 on an empty list,
                        // before the last item is scrolled into view.
                        if (this.listOfItems.HasItems == true)
                        {
                            this.listOfItems.ScrollIndexIntoView(this.listOfItems.Items.Count - 1);
                        }

                        this.ViewModel.NewFolderCommand.Execute(null);
                    },
                };
            }
        }
    }
}
