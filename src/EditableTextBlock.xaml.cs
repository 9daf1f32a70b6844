/*
 * A user control that shows text and, while editing is on, lets the user type a replacement into a
 * text box. IsEditable gates IsEditing, and every change of IsEditing copies Text into UserInput,
 * so the text box starts from the current text and a cancel returns to it. Return captures
 * UserInput, leaves edit mode and raises the bubbling Accepted event carrying the typed text.
 * Escape and focus loss leave edit mode without raising it. Text itself is not changed here, so a
 * listener of Accepted must apply the new text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Interaction logic for EditableTextBlock.xaml
    /// </summary>

    public partial class EditableTextBlock : UserControl
    {
        public static readonly DependencyProperty TextProperty      = DependencyProperty.Register("Text", typeof(string), typeof(EditableTextBlock));
        public static readonly DependencyProperty UserInputProperty = DependencyProperty.Register("UserInput", typeof(string), typeof(EditableTextBlock));

        /// <summary>
        /// Defaults to true; when false, IsEditing reads as false and ignores writes.
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable", 
                                                                                                   typeof(Boolean),
                                                                                                   typeof(EditableTextBlock), 
                                                                                                   new PropertyMetadata(true));

        public static readonly DependencyProperty IsEditingProperty = DependencyProperty.Register("IsEditing",
                                                                                                   typeof(Boolean),
                                                                                                   typeof(EditableTextBlock),
                                                                                                   new PropertyMetadata(false));

        /// <summary>
        /// Bubbles, so a parent element can handle Accepted from any EditableTextBlock inside it.
        /// </summary>
        public static RoutedEvent AcceptedEvent = EventManager.RegisterRoutedEvent(
            "Accepted", RoutingStrategy.Bubble, typeof(AcceptedInPlaceRenameEventHandler), typeof(EditableTextBlock));

        public delegate void AcceptedInPlaceRenameEventHandler( object sender, AcceptedInPlaceRenameEventArgs e );

        public EditableTextBlock()
        {
            InitializeComponent();
            // Lets the control itself take keyboard focus, and the null style suppresses the focus
            // rectangle WPF would otherwise draw.
            Focusable = true;
            FocusVisualStyle = null;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string UserInput
        {
            get { return (string)GetValue(UserInputProperty); }
            set { SetValue(UserInputProperty, value); }
        }

        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        public bool IsEditing
        {
            get
            {
                // Reports false whenever editing is disallowed, whatever the stored value.
                // Bindings and styles read IsEditingProperty directly and bypass this check.
                if( IsEditable == false )
                {
                    return false;
                }
                return (bool)GetValue( IsEditingProperty );
            }

            set
            {
                // Writes are dropped when not editable. Both true and false reset UserInput to
                // Text, which starts a fresh edit and also discards any typed input when editing
                // ends.
                if( IsEditable == true )
                {
                    UserInput = Text;
                    SetValue( IsEditingProperty, value );
                }
            }
        }

        void OnLoaded( object sender, RoutedEventArgs e )
        {
            // Assumes sender is the text box; focusing it and selecting all lets the first
            // keystroke replace the whole old text.
            TextBox textBox = sender as TextBox;
            textBox.Focus();
            textBox.SelectAll();
        }

        void OnLostFocus( object sender, RoutedEventArgs e )
        {
            // Losing focus ends editing as a cancel: UserInput is reset and Accepted is not
            // raised.
            IsEditing = false;
        }

        void OnKeyDown( object sender, KeyEventArgs e )
        {
            switch( e.Key )
            {
            case Key.Return:
                // Read before ending edit mode, because the IsEditing setter overwrites UserInput
                // with Text.
                string newText = UserInput;
                IsEditing = false;
                // Marked handled so Return and Escape stop here instead of reaching parent
                // elements.
                e.Handled = true;
                OnAccepted( newText );
                break;

            case Key.Escape:
                IsEditing = false;
                e.Handled = true;
                break;
            }
        }

        // Provide CLR accessors for the event
        public event RoutedEventHandler Accepted
        {
            add { AddHandler( AcceptedEvent, value ); }
            remove { RemoveHandler( AcceptedEvent, value ); }
        }

        // This method raises the Accepted event
        protected virtual void OnAccepted( string NewText )
        {
            // NewText travels in the args; a handler casts the event args to
            // AcceptedInPlaceRenameEventArgs to read it.
            AcceptedInPlaceRenameEventArgs newEventArgs = new AcceptedInPlaceRenameEventArgs();
            newEventArgs.RoutedEvent = EditableTextBlock.AcceptedEvent;

            newEventArgs.NewText = NewText;

            RaiseEvent( newEventArgs );
        }
    }

    public class AcceptedInPlaceRenameEventArgs : RoutedEventArgs
    {
        public string NewText
        {
            get;
            set;
        }
    }
}
