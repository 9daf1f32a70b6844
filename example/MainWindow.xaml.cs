/*
 * Acts as a sample host: it creates one engine over the drives from SimulatedDrives.Create, one
 * burn context and one data compilation. Each button opens a modal dialog that shares these
 * objects.
 */
using System.Windows;
using Ellemex.Framework.Burn.UI;
using Ellemex.Framework.Burn.ViewModel;
using Olymp.Sdk;

namespace Burn.Example
{
    /// <summary>Does a host's part: creates the engine, a burn context and a compilation, and opens the dialogs.</summary>
    public partial class MainWindow : Window
    {
        readonly BurnEngine engine = new BurnEngine( SimulatedDrives.Create() );
        readonly BurnContext burnContext;
        readonly DataCompilationViewModel compilation = new DataCompilationViewModel();

        public MainWindow()
        {
            // This assignment must be in the constructor, because a field initializer cannot refer
            // to the engine field.
            burnContext = new BurnContext( engine );
            // The DataContext is set before InitializeComponent, so the XAML bindings resolve
            // against the compilation from the start.
            DataContext = compilation;
            InitializeComponent();
        }

        void DiscInfo_Click( object sender, RoutedEventArgs e )
        {
            // Both disc dialogs share one context, so a target device chosen in one stays chosen
            // in the other.
            new DiscInfoDialogWindow( engine, burnContext ) { Owner = this }.ShowDialog();
        }

        void EraseDisc_Click( object sender, RoutedEventArgs e )
        {
            new EraseDiscDialogWindow( engine, burnContext ) { Owner = this }.ShowDialog();
        }

        void ImageInfo_Click( object sender, RoutedEventArgs e )
        {
            new ImageInfoDialogWindow( engine, compilation ) { Owner = this }.ShowDialog();
        }

        void Rename_Click( object sender, RoutedEventArgs e )
        {
            FolderName.IsEditing = true;
        }

        void FolderName_Accepted( object sender, RoutedEventArgs e )
        {
            // The accepted text renames the current folder.
            compilation.CurrentFolder.Name = ( (AcceptedInPlaceRenameEventArgs)e ).NewText;
        }
    }
}
