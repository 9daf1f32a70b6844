// Stand-in for the Olymp SDK's message box (Olymp.Sdk.Dialogs): a plain WPF MessageBox.
using System.Windows;

namespace Olymp.Sdk.Dialogs
{
    public static class UXMessageBox
    {
        public static void Show( Window owner, string message )
        {
            if( owner == null )
            {
                MessageBox.Show( message );
            }
            else
            {
                MessageBox.Show( owner, message );
            }
        }
    }
}
