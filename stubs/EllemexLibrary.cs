// Replacement for the maker's helper library (Ellemex.Library): only the members Burn.UI and
// Burn.ViewModel call.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Ellemex.Library
{
    /// <summary>An ICommand of two callbacks; WPF re-queries CanExecute when it suggests so.</summary>
    public class GenericCommand : ICommand
    {
        public Func<object, bool> CanExecuteCallback { get; set; }
        public Action<object> ExecuteCallback { get; set; }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute( object parameter )
        {
            return CanExecuteCallback == null || CanExecuteCallback( parameter );
        }

        public void Execute( object parameter )
        {
            ExecuteCallback?.Invoke( parameter );
        }
    }
}

namespace Ellemex.Library.Extensions
{
    public static class Extensions
    {
        /// <summary>The element itself or its nearest visual ancestor of type T, or null.</summary>
        public static T TryFindAncestor<T>( this DependencyObject element ) where T : DependencyObject
        {
            for( DependencyObject current = element; current != null; current = VisualTreeHelper.GetParent( current ) )
            {
                if( current is T found )
                {
                    return found;
                }
            }
            return null;
        }

        public static bool IsNullOrEmpty<T>( this T[] array )
        {
            return array == null || array.Length == 0;
        }

        public static void ScrollIndexIntoView( this ListView listView, int index )
        {
            listView.ScrollIntoView( listView.Items[ index ] );
        }

        /// <summary>Makes the given items the list view's selection.</summary>
        public static void SetSelectedItemCollection( this ListView listView, IEnumerable items )
        {
            listView.SelectedItems.Clear();
            foreach( object item in items )
            {
                listView.SelectedItems.Add( item );
            }
        }
    }
}
