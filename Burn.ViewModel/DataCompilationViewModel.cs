/*
 * Builds the tree of files and folders for a data disc or image, below a root folder.
 * CurrentFolder is the folder the view shows and the methods work on. Paths from disk become
 * FileNode entries, and folders are read recursively with their content. Parent links set by
 * FolderNode.Add let GoLevelUp and each node's DeleteCommand find the containing folder. Sizes are
 * summed over the tree on each read, and SizeInBytes hands the root total to the image recorder.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Ellemex.Library;

namespace Ellemex.Framework.Burn.ViewModel
{
    public interface IVXSFileNode
    {
        string Name { get; set; }
        bool IsSelected { get; set; }
        /// <summary>Removes the node from its folder.</summary>
        ICommand DeleteCommand { get; }
    }

    public interface IVXSFolderNode : IVXSFileNode
    {
        ObservableCollection<IVXSFileNode> Children { get; }
    }

    public class FileNode : NotifyingObject, IVXSFileNode
    {
        string name;
        bool isSelected;

        public FileNode( string name, long size )
        {
            this.name = name;
            Size = size;
            // The command removes the node from the folder that Add recorded as Parent. On a node
            // never added through Add, Parent is null and the command does nothing.
            DeleteCommand = new GenericCommand { ExecuteCallback = parameter => Parent?.Children.Remove( this ) };
        }

        public FolderNode Parent { get; internal set; }
        /// <summary>
        /// This is virtual so a folder can compute its size from its children, while a file keeps
        /// the length read when it was added.
        /// </summary>
        public virtual long Size { get; }
        public ICommand DeleteCommand { get; }

        public string Name
        {
            get { return name; }
            set { name = value; Notify( nameof( Name ) ); }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; Notify( nameof( IsSelected ) ); }
        }
    }

    public class FolderNode : FileNode, IVXSFolderNode
    {
        public FolderNode( string name ) : base( name, 0 )
        {
        }

        /// <summary>
        /// Size walks this collection on every read, so additions and removals here show up in
        /// SizeInBytes at once.
        /// </summary>
        public ObservableCollection<IVXSFileNode> Children { get; } = new ObservableCollection<IVXSFileNode>();

        /// <summary>The sum of the files in the folder and below.</summary>
        public override long Size { get { return Children.Cast<FileNode>().Sum( child => child.Size ); } }

        public void Add( FileNode child )
        {
            // Parent is set first, so the child is already linked when Children reports the
            // addition.
            child.Parent = this;
            Children.Add( child );
        }
    }

    /// <summary>The files and folders a data disc or image will hold.</summary>
    public class DataCompilationViewModel : NotifyingObject, IImageCompilation
    {
        const string newFolderName = "New Folder";
        /// <summary>
        /// The root is never added to another folder, so its Parent stays null and GoLevelUp stops
        /// there.
        /// </summary>
        readonly FolderNode root = new FolderNode( "Data Disc" );
        IVXSFolderNode currentFolder;

        public DataCompilationViewModel()
        {
            currentFolder = root;
            NewFolderCommand = new GenericCommand { ExecuteCallback = parameter => AddNewFolder() };
        }

        public IVXSFolderNode CurrentFolder
        {
            get { return currentFolder; }
            set { currentFolder = value; Notify( nameof( CurrentFolder ) ); }
        }

        /// <summary>The items selected in the view; null while no view shows them.</summary>
        public IList SelectedItems { get; set; }

        public ICommand NewFolderCommand { get; }

        /// <summary>
        /// Example: a root with a 500-byte file and a subfolder holding 1000- and 3000-byte files
        /// gives 4500.
        /// </summary>
        public long SizeInBytes { get { return root.Size; } }

        /// <summary>Adds files and folders from disk to the current folder, folders with their content.</summary>
        public void AddFiles( string[] paths )
        {
            foreach( string path in paths )
            {
                ( (FolderNode)CurrentFolder ).Add( FromDisk( path ) );
            }
        }

        static FileNode FromDisk( string path )
        {
            // Trailing separators are trimmed so that "C:\Photos\" gives "Photos" and not the
            // empty string GetFileName returns for a trailing separator.
            string name = Path.GetFileName( path.TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) );
            // Anything that is not an existing directory is read as a file, and FileInfo.Length
            // throws FileNotFoundException for a missing path.
            if( !Directory.Exists( path ) )
            {
                return new FileNode( name, new FileInfo( path ).Length );
            }
            FolderNode folder = new FolderNode( name );
            foreach( string entry in Directory.GetFileSystemEntries( path ) )
            {
                folder.Add( FromDisk( entry ) );
            }
            return folder;
        }

        /// <summary>Opens the parent of the current folder; nothing is above the root.</summary>
        public void GoLevelUp()
        {
            FolderNode parent = ( (FolderNode)CurrentFolder ).Parent;
            if( parent != null )
            {
                CurrentFolder = parent;
            }
        }

        public void DeleteSelection()
        {
            // The selection is copied first, because removing nodes can change the view's
            // selection list while it is being enumerated. A null SelectedItems deletes nothing.
            foreach( IVXSFileNode node in SelectedItems?.Cast<IVXSFileNode>().ToList() ?? Enumerable.Empty<IVXSFileNode>() )
            {
                CurrentFolder.Children.Remove( node );
            }
        }

        /// <summary>A folder named "New Folder", or "New Folder (2)" and so on where that name is taken.</summary>
        void AddNewFolder()
        {
            string name = newFolderName;
            // The lambda reads the current name on each pass. Example: with "New Folder" and "New
            // Folder (2)" taken, the check fails on (2) and stops at "New Folder (3)". The
            // comparison is case-sensitive.
            for( int number = 2; CurrentFolder.Children.Any( child => child.Name == name ); number++ )
            {
                name = newFolderName + " (" + number + ")";
            }
            ( (FolderNode)CurrentFolder ).Add( new FolderNode( name ) );
        }
    }
}
